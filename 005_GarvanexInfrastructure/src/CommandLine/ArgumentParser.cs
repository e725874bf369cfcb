/*
 * Maps command-line switch text to members of the enum type T, using the CommandArgument
 * attributes placed on each member. The constructor builds a case-insensitive lookup by
 * lowercasing every attribute name, and GetArgument lowercases the incoming name so it matches.
 * GetNextArgument walks forward through an argv array to fetch a switch's value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Infrastructure.CommandLine
{
    public class ArgumentParser<T>
    {
        private readonly Dictionary<string, T> _arguments = new Dictionary<string, T>();

        public ArgumentParser()
        {
            foreach (var argument in EnumHelpers.GetEnumValues<T>())
            {
                var attributes = argument.GetEnumAttributes<CommandArgumentAttribute>();
                if (attributes != null)
                {
                    foreach (string parameter in attributes.Where(attribute => attribute != null).Select(attribute => attribute.Argument.ToLower()))
                    {
                        // Dictionary.Add throws if two members, or two attributes, declare the
                        // same name after lowercasing, so names must be unique when case is
                        // ignored.
                        _arguments.Add(parameter, argument);
                    }
                }
            }
        }

        public T GetArgument(string name)
        {
            T argument;
            // An unknown name throws rather than returning a default member, and a null name
            // throws from ToLower.
            if (!_arguments.TryGetValue(name.ToLower(), out argument))
            {
                throw new Exception("Unknown parameter " + name);
            }

            return argument;
        }

        /// <summary>
        /// Advances index to the following token and returns it. When args[index] is the last
        /// element, index is left unchanged, value is empty and the result is false. Example: with
        /// args of length 3, index 1 gives args[2] and index becomes 2; index 2 gives false.
        /// </summary>
        public bool GetNextArgument(string[] args, ref int index, out string value)
        {
            if (index + 1 >= args.Length)
            {
                value = "";
                return false;
            }
            value = args[++index];
            return true;
        }

        public string[] GetNames(T argument)
        {
            return _arguments.Where(x => Equals(x.Value, argument)).Select(x => x.Key).ToArray();
        }

        /// <summary>
        /// Static, so it does not need the constructed dictionary. It returns the first declared
        /// name, lowercased, or null when the value has no attribute or is not a defined member.
        /// </summary>
        public static string GetName(T argumentType)
        {
            var attributes = argumentType.GetEnumAttributes<CommandArgumentAttribute>();
            if (attributes != null)
            {
                return attributes.Where(attribute => attribute != null)
                    .Select(attribute => attribute.Argument.ToLower())
                    .FirstOrDefault();
            }

            return null;
        }
    }
}
