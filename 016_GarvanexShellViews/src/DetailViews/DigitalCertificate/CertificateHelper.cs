/*
 * Creates self-signed RSA certificates and checks the certificate and key bytes stored on an
 * HttpsCertificate. MakeCertificate builds the certificate by hand with the nested Der encoder and
 * stores it with a PKCS#1 PEM key. ValidatePrivateKey tells PKCS#12 from PEM or raw DER and
 * decodes the key through DerReader. It then checks that the key signs and verifies as a pair and
 * compares its modulus with the certificate's. ValidateCertificate and GetCertificateInfo read the
 * certificate, PEM or DER, through ReadCertificate, which throws when there is none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate
{
    /// <summary>
    /// What the certificate of an HTTPS certificate object says about itself.
    /// </summary>
    public class CertificateInfo
    {
        public string Subject { get; set; }
        public string Issuer { get; set; }
        public string SerialNumber { get; set; }
        public DateTime NotBefore { get; set; }
        public DateTime NotAfter { get; set; }
        public string Thumbprint { get; set; }

        /// <summary>
        /// The fields one per line, as shown on the certificate's Details page.
        /// </summary>
        public string Dump
        {
            get
            {
                // The dates use the current culture's default DateTime format, and lines are
                // separated by a bare newline.
                return string.Format("Subject: {0}\nIssuer: {1}\nSerial number: {2}\nValid from: {3}\nValid to: {4}\nThumbprint: {5}",
                    Subject, Issuer, SerialNumber, NotBefore, NotAfter, Thumbprint);
            }
        }
    }

    /// <summary>
    /// Makes, reads and checks the certificate and private key of an HTTPS certificate object.
    /// The certificate is X.509 (DER or PEM); the key is an RSA key in PEM (PKCS#1 or unencrypted
    /// PKCS#8) or a PKCS#12 file, which needs the object's password.
    /// </summary>
    public static class CertificateHelper
    {
        /// <summary>
        /// Object identifiers written into the certificate: the signature algorithm, the public key
        /// algorithm and the attribute type of the subject's common name.
        /// </summary>
        private const string Sha256WithRsaOid = "1.2.840.113549.1.1.11";
        private const string RsaEncryptionOid = "1.2.840.113549.1.1.1";
        private const string CommonNameOid = "2.5.4.3";

        /// <summary>
        /// Makes a new RSA key and a certificate for commonName signed with it, valid from now for
        /// the given number of days, and stores both (certificate DER, key PEM) in cert.
        /// </summary>
        public static void MakeCertificate(string commonName, int days, HttpsCertificate cert)
        {
            if (string.IsNullOrWhiteSpace(commonName))
                throw new ArgumentException("The common name is empty.", "commonName");
            if (days <= 0)
                throw new ArgumentOutOfRangeException("days", "The certificate must be valid for at least one day.");

            // Each call makes a fresh 2048-bit key. ExportParameters(true) includes the private
            // parts that WritePkcs1 needs below.
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                var parameters = rsa.ExportParameters(true);
                // Subject and issuer are the same single-attribute name, which makes the
                // certificate self-signed.
                var name = Der.Sequence(Der.Set(Der.Sequence(Der.Oid(CommonNameOid), Der.Utf8String(commonName))));
                var algorithm = Der.Sequence(Der.Oid(Sha256WithRsaOid), Der.Null());
                var publicKey = Der.Sequence(
                    Der.Sequence(Der.Oid(RsaEncryptionOid), Der.Null()),
                    Der.BitString(Der.Sequence(Der.Integer(parameters.Modulus), Der.Integer(parameters.Exponent))));
                var serial = new byte[16];
                using (var random = RandomNumberGenerator.Create())
                    random.GetBytes(serial);
                // Clearing the top bit of the first byte means Der.Integer never adds a sign byte,
                // so the encoded serial stays within 16 bytes.
                serial[0] &= 0x7F;
                var now = DateTime.UtcNow;
                // The fields follow the TBS certificate order: explicit [0] version, whose value 2
                // marks X.509 version 3, then serial, signature algorithm, issuer, validity,
                // subject and public key. Validity starts five minutes before now, so a clock up
                // to five minutes behind already accepts it.
                var tbs = Der.Sequence(
                    Der.Explicit(0, Der.Integer(new byte[] { 2 })),
                    Der.Integer(serial),
                    algorithm,
                    name,
                    Der.Sequence(Der.UtcTime(now.AddMinutes(-5)), Der.UtcTime(now.AddDays(days))),
                    name,
                    publicKey);
                // The signature covers the encoded TBS bytes with SHA-256 and PKCS#1 v1.5 padding,
                // the scheme RSACryptoServiceProvider.SignData uses.
                var signature = rsa.SignData(tbs, CryptoConfig.MapNameToOID("SHA256"));
                // The certificate is the TBS bytes, the same algorithm identifier again and the
                // signature as a bit string. Password is cleared because the PEM key written next
                // is not protected.
                cert.Certificate = Der.Sequence(tbs, algorithm, Der.BitString(signature));
                cert.PrivateKey = Encoding.ASCII.GetBytes(ToPem("RSA PRIVATE KEY", WritePkcs1(parameters)));
                cert.Password = null;
            }
        }

        /// <summary>
        /// True when the certificate can be read and today lies within its validity; a certificate
        /// that cannot be read throws.
        /// </summary>
        public static bool ValidateCertificate(HttpsCertificate cert)
        {
            var x509 = ReadCertificate(cert);
            // X509Certificate2 reports NotBefore and NotAfter in local time, so local time is
            // compared here.
            var now = DateTime.Now;
            return now >= x509.NotBefore && now <= x509.NotAfter;
        }

        /// <summary>
        /// True when the private key can be read and belongs to the certificate (when there is
        /// one). requiresPassword tells that the key is protected and no password was given.
        /// </summary>
        public static bool ValidatePrivateKey(HttpsCertificate cert, out bool requiresPassword)
        {
            // requiresPassword becomes true in just two cases: a PKCS#12 key with a null password,
            // or key text containing ENCRYPTED with a null password. An empty key returns false
            // with requiresPassword false.
            requiresPassword = false;
            if (cert.PrivateKey == null || cert.PrivateKey.Length == 0)
                return false;

            RSAParameters key;
            if (IsPkcs12(cert.PrivateKey))
            {
                if (cert.Password == null)
                {
                    requiresPassword = true;
                    return false;
                }
                try
                {
                    // Exportable lets ExportParameters(true) read the private parts. A wrong
                    // password or a damaged file throws CryptographicException, which is reported
                    // as false.
                    var pfx = new X509Certificate2(cert.PrivateKey, cert.Password, X509KeyStorageFlags.Exportable);
                    if (!pfx.HasPrivateKey)
                        return false;
                    key = ((RSA)pfx.PrivateKey).ExportParameters(true);
                }
                catch (CryptographicException)
                {
                    return false;
                }
            }
            else
            {
                // Any key text containing ENCRYPTED is refused even when a password is set, since
                // no decryption is done here.
                var text = Encoding.ASCII.GetString(cert.PrivateKey);
                if (text.Contains("ENCRYPTED"))
                {
                    requiresPassword = cert.Password == null;
                    return false;
                }
                try
                {
                    // The PEM label chooses the reader: PKCS#1 PEM, unencrypted PKCS#8 PEM, or
                    // otherwise the raw bytes read as PKCS#1 DER. Bad base64 or malformed DER
                    // surfaces as one of the caught exception types.
                    if (text.Contains("BEGIN RSA PRIVATE KEY"))
                        key = ReadPkcs1(FromPem(text, "RSA PRIVATE KEY"));
                    else if (text.Contains("BEGIN PRIVATE KEY"))
                        key = ReadPkcs8(FromPem(text, "PRIVATE KEY"));
                    else
                        key = ReadPkcs1(cert.PrivateKey);
                }
                catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is IndexOutOfRangeException || ex is ArgumentException)
                {
                    return false;
                }
            }

            // Decoding alone does not show the parts agree, so the key must sign and verify as a
            // pair first.
            if (!IsKeyPair(key))
                return false;
            // Without a certificate, a working key pair is enough. With one, the key must also
            // carry the certificate's modulus.
            if (cert.Certificate == null || cert.Certificate.Length == 0)
                return true;

            // A certificate that cannot be read throws here instead of returning false.
            var x509 = ReadCertificate(cert);
            var publicKey = (RSA)x509.PublicKey.Key;
            return publicKey.ExportParameters(false).Modulus.SequenceEqual(key.Modulus);
        }

        public static CertificateInfo GetCertificateInfo(HttpsCertificate cert)
        {
            // Throws through ReadCertificate when there is no certificate or X509Certificate2
            // cannot parse it.
            var x509 = ReadCertificate(cert);
            return new CertificateInfo
            {
                Subject = x509.Subject,
                Issuer = x509.Issuer,
                SerialNumber = x509.SerialNumber,
                NotBefore = x509.NotBefore,
                NotAfter = x509.NotAfter,
                Thumbprint = x509.Thumbprint
            };
        }

        private static X509Certificate2 ReadCertificate(HttpsCertificate cert)
        {
            if (cert.Certificate == null || cert.Certificate.Length == 0)
                throw new CryptographicException("There is no certificate.");
            var bytes = cert.Certificate;
            var text = Encoding.ASCII.GetString(bytes);
            // PEM is recognised by a BEGIN CERTIFICATE line anywhere in the ASCII text. Otherwise
            // the bytes reach X509Certificate2 unchanged.
            if (text.Contains("BEGIN CERTIFICATE"))
                bytes = FromPem(text, "CERTIFICATE");
            return new X509Certificate2(bytes);
        }

        /// <summary>
        /// A key pair holds when signing with the private part verifies with the public part.
        /// </summary>
        private static bool IsKeyPair(RSAParameters key)
        {
            try
            {
                // An import or signing failure throws CryptographicException, which counts as not
                // a pair.
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.ImportParameters(key);
                    var data = Encoding.ASCII.GetBytes("key check");
                    var signature = rsa.SignData(data, CryptoConfig.MapNameToOID("SHA256"));
                    using (var verifier = new RSACryptoServiceProvider())
                    {
                        // The verifier gets only the modulus and exponent, so a signature made
                        // with private parts that do not match them fails verification.
                        verifier.ImportParameters(new RSAParameters { Modulus = key.Modulus, Exponent = key.Exponent });
                        return verifier.VerifyData(data, CryptoConfig.MapNameToOID("SHA256"), signature);
                    }
                }
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        private static bool IsPkcs12(byte[] bytes)
        {
            // A PKCS#12 file is binary DER: a SEQUENCE whose first element is the version 3.
            if (bytes.Length < 4 || bytes[0] != 0x30)
                return false;
            try
            {
                var reader = new DerReader(bytes);
                var outer = reader.ReadSequence();
                var version = outer.ReadInteger();
                // A PKCS#1 key also starts with a SEQUENCE but has version 0, so it fails this
                // check. Any DER read error means the bytes are not PKCS#12.
                return version.Length == 1 && version[0] == 3 && outer.PeekTag() == 0x30;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string ToPem(string label, byte[] der)
        {
            var base64 = Convert.ToBase64String(der);
            var builder = new StringBuilder();
            builder.Append("-----BEGIN ").Append(label).Append("-----\n");
            // Base64 is wrapped at 64 characters per line. For example, a 1190-byte key gives 1588
            // characters: 24 full lines and one of 52.
            for (var i = 0; i < base64.Length; i += 64)
                builder.Append(base64.Substring(i, Math.Min(64, base64.Length - i))).Append('\n');
            builder.Append("-----END ").Append(label).Append("-----\n");
            return builder.ToString();
        }

        private static byte[] FromPem(string text, string label)
        {
            var begin = "-----BEGIN " + label + "-----";
            var end = "-----END " + label + "-----";
            var start = text.IndexOf(begin, StringComparison.Ordinal);
            var stop = text.IndexOf(end, StringComparison.Ordinal);
            // Only the first block with this label is read. A missing begin marker, or an end
            // marker before it, throws FormatException.
            if (start < 0 || stop < start)
                throw new FormatException("No " + label + " block.");
            var body = text.Substring(start + begin.Length, stop - start - begin.Length);
            // Whitespace, including the line breaks ToPem writes, is removed before decoding, and
            // bad base64 throws FormatException.
            return Convert.FromBase64String(new string(body.Where(c => !char.IsWhiteSpace(c)).ToArray()));
        }

        private static byte[] WritePkcs1(RSAParameters p)
        {
            // PKCS#1 RSAPrivateKey order: version 0, modulus, public exponent, private exponent,
            // the two primes, the exponents modulo p-1 and q-1, and the coefficient.
            return Der.Sequence(Der.Integer(new byte[] { 0 }), Der.Integer(p.Modulus), Der.Integer(p.Exponent), Der.Integer(p.D),
                Der.Integer(p.P), Der.Integer(p.Q), Der.Integer(p.DP), Der.Integer(p.DQ), Der.Integer(p.InverseQ));
        }

        private static RSAParameters ReadPkcs1(byte[] der)
        {
            var key = new DerReader(der).ReadSequence();
            // The version is read and discarded.
            key.ReadInteger();
            // Unsigned drops the sign byte and any other leading zeros, because RSAParameters
            // takes plain big-endian magnitudes.
            var modulus = Unsigned(key.ReadInteger());
            var exponent = Unsigned(key.ReadInteger());
            var d = Unsigned(key.ReadInteger());
            var p = Unsigned(key.ReadInteger());
            var q = Unsigned(key.ReadInteger());
            var dp = Unsigned(key.ReadInteger());
            var dq = Unsigned(key.ReadInteger());
            var inverseQ = Unsigned(key.ReadInteger());
            // RSACryptoServiceProvider wants D as long as the modulus and the CRT values half as
            // long, so shorter values are left-padded. For a 256-byte modulus, half is 128, and a
            // 127-byte P gets one leading zero.
            var half = (modulus.Length + 1) / 2;
            return new RSAParameters
            {
                Modulus = modulus,
                Exponent = exponent,
                D = Pad(d, modulus.Length),
                P = Pad(p, half),
                Q = Pad(q, half),
                DP = Pad(dp, half),
                DQ = Pad(dq, half),
                InverseQ = Pad(inverseQ, half)
            };
        }

        private static RSAParameters ReadPkcs8(byte[] der)
        {
            // PrivateKeyInfo holds a version, then an algorithm identifier that is skipped without
            // checking it, then the PKCS#1 key inside an OCTET STRING.
            var info = new DerReader(der).ReadSequence();
            info.ReadInteger();
            info.ReadSequence();
            return ReadPkcs1(info.ReadOctetString());
        }

        private static byte[] Unsigned(byte[] value)
        {
            var skip = 0;
            // Leading zero bytes are removed, but the last byte is always kept: { 0, 0 } becomes {
            // 0 }, and { 0, 0x80, 1 } becomes { 0x80, 1 }.
            while (skip < value.Length - 1 && value[skip] == 0)
                skip++;
            return value.Skip(skip).ToArray();
        }

        private static byte[] Pad(byte[] value, int length)
        {
            // A value already at or past the length comes back as the same array. A shorter value
            // is copied right-aligned into a zero-filled array.
            if (value.Length >= length)
                return value;
            var padded = new byte[length];
            Buffer.BlockCopy(value, 0, padded, length - value.Length, value.Length);
            return padded;
        }

        /// <summary>
        /// The DER encodings a certificate and an RSA key are made of.
        /// </summary>
        private static class Der
        {
            public static byte[] Sequence(params byte[][] items) { return Tagged(0x30, items.SelectMany(x => x).ToArray()); }
            public static byte[] Set(params byte[][] items) { return Tagged(0x31, items.SelectMany(x => x).ToArray()); }
            public static byte[] Null() { return new byte[] { 0x05, 0x00 }; }
            public static byte[] Utf8String(string value) { return Tagged(0x0C, Encoding.UTF8.GetBytes(value)); }
            /// <summary>
            /// The time is converted to UTC and written as yyMMddHHmmss plus Z, which is 13 ASCII
            /// bytes, so the length byte is 0x0D.
            /// </summary>
            public static byte[] UtcTime(DateTime value) { return Tagged(0x17, Encoding.ASCII.GetBytes(value.ToUniversalTime().ToString("yyMMddHHmmss") + "Z")); }
            /// <summary>
            /// The leading zero byte is the count of unused bits in the last byte, because only
            /// whole bytes are stored.
            /// </summary>
            public static byte[] BitString(byte[] value) { return Tagged(0x03, new byte[] { 0 }.Concat(value).ToArray()); }
            /// <summary>
            /// This is a context-specific constructed tag, so number 0 gives 0xA0, the tag the
            /// certificate version uses.
            /// </summary>
            public static byte[] Explicit(int number, byte[] value) { return Tagged((byte)(0xA0 | number), value); }

            /// <summary>
            /// A positive integer from its big-endian bytes.
            /// </summary>
            public static byte[] Integer(byte[] value)
            {
                // After trimming, a zero byte is prepended when the top bit is set, so the value
                // is not read as negative. A modulus starting 0xC3 gets content 00 C3 and so on,
                // while the exponent 01 00 01 stays three bytes.
                var trimmed = Unsigned(value);
                if ((trimmed[0] & 0x80) != 0)
                    trimmed = new byte[] { 0 }.Concat(trimmed).ToArray();
                return Tagged(0x02, trimmed);
            }

            public static byte[] Oid(string oid)
            {
                var parts = oid.Split('.').Select(long.Parse).ToArray();
                // The first two arcs share one byte as 40 times the first plus the second. Each
                // later arc is written in base 128 with the high bit set on every byte but the
                // last. The Stack puts the most significant group first, so 840 = 6*128 + 72
                // encodes as 0x86 0x48.
                var bytes = new List<byte> { (byte)(parts[0] * 40 + parts[1]) };
                foreach (var part in parts.Skip(2))
                {
                    var chunk = new Stack<byte>();
                    var value = part;
                    chunk.Push((byte)(value & 0x7F));
                    while ((value >>= 7) > 0)
                        chunk.Push((byte)(0x80 | (value & 0x7F)));
                    bytes.AddRange(chunk);
                }
                return Tagged(0x06, bytes.ToArray());
            }

            private static byte[] Tagged(byte tag, byte[] content)
            {
                var result = new List<byte> { tag };
                // Short form is used below 128. Otherwise the length byte is 0x80 plus the count
                // of length bytes, followed by the length big-endian from BitConverter's
                // little-endian bytes reversed, so 300 gives 82 01 2C.
                if (content.Length < 0x80)
                {
                    result.Add((byte)content.Length);
                }
                else
                {
                    var length = Enumerable.Reverse(BitConverter.GetBytes(content.Length)).SkipWhile(x => x == 0).ToArray();
                    result.Add((byte)(0x80 | length.Length));
                    result.AddRange(length);
                }
                result.AddRange(content);
                return result.ToArray();
            }
        }

        /// <summary>
        /// Reads the DER elements of a key one after another.
        /// </summary>
        private class DerReader
        {
            private readonly byte[] _data;
            private int _position;
            /// <summary>
            /// _data is shared by nested readers, while _end bounds each one, so a reader from
            /// ReadSequence stops at its own sequence's end.
            /// </summary>
            private readonly int _end;

            public DerReader(byte[] data) : this(data, 0, data.Length) { }

            private DerReader(byte[] data, int start, int end)
            {
                _data = data;
                _position = start;
                _end = end;
            }

            public byte PeekTag() { return _data[_position]; }

            public DerReader ReadSequence()
            {
                int start, length;
                Read(0x30, out start, out length);
                return new DerReader(_data, start, start + length);
            }

            public byte[] ReadInteger() { return ReadBytes(0x02); }

            public byte[] ReadOctetString() { return ReadBytes(0x04); }

            private byte[] ReadBytes(byte tag)
            {
                int start, length;
                Read(tag, out start, out length);
                var value = new byte[length];
                Buffer.BlockCopy(_data, start, value, 0, length);
                return value;
            }

            /// <summary>
            /// Checks the tag, decodes a short or long length and moves _position past the element,
            /// returning where its content starts. For example, 02 82 01 01 gives length 257 with
            /// content four bytes in. Content running past _end throws FormatException, and a
            /// header read past the array throws IndexOutOfRangeException.
            /// </summary>
            private void Read(byte tag, out int start, out int length)
            {
                if (_position >= _end || _data[_position] != tag)
                    throw new FormatException("Unexpected DER element.");
                _position++;
                length = _data[_position++];
                if ((length & 0x80) != 0)
                {
                    var count = length & 0x7F;
                    length = 0;
                    for (var i = 0; i < count; i++)
                        length = (length << 8) | _data[_position++];
                }
                start = _position;
                if (start + length > _end)
                    throw new FormatException("DER element runs past its end.");
                _position += length;
            }
        }
    }
}
