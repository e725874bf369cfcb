/*
 * Builds random strings by drawing four bytes from a cryptographic generator for each character
 * and reducing them to an index into the alphabet.
 */
using System;
using System.Security.Cryptography;

namespace Garvanex.Infrastructure.Utililities
{
    public static partial class Misc
    {
        /// <summary>A string of length characters, each picked at random from alphabet.</summary>
        public static string RandomString(int length, char[] alphabet)
        {
            var result = new char[length];
            var bytes = new byte[4];
            using (var random = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < length; i++)
                {
                    random.GetBytes(bytes);
                    // The remainder keeps the index inside the alphabet; an empty alphabet with a
                    // positive length throws on the division by zero.
                    result[i] = alphabet[BitConverter.ToUInt32(bytes, 0) % (uint)alphabet.Length];
                }
            }
            return new string(result);
        }
    }
}
