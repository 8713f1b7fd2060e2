/*
 * XOR-masks UTF-8 text byte by byte with a repeating key and wraps the result in Base64. Because
 * XOR with the same key undoes itself, one private routine serves both directions. Encode and
 * Decode use the static Key, while Encrypt and Decrypt take a string key.
 */
using System;
using System.Text;
using Assets.Scripts.Common;


namespace Assets.Scripts.Common
{
    public class B64X
    {
        /// <summary>
        /// A new random 16-byte key is made on each run, so text from Encode only decodes with
        /// Decode in the same run unless Key is replaced.
        /// </summary>
        public static byte[] Key = System.Guid.NewGuid().ToByteArray();

        public static string Encode(string value)
        {
            return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Key));
        }

        public static string Decode(string value)
        {
            return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Key));
        }

        public static string Encrypt(string value, string key)
        {
            return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Encoding.UTF8.GetBytes(key)));
        }

        public static string Decrypt(string value, string key)
        {
            return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Encoding.UTF8.GetBytes(key)));
        }

        /// <summary>
        /// Changes the given array in place and returns that same array. The key index wraps, so
        /// with a 3-byte key, byte 4 uses key[0] again. An empty key throws on key[0] as soon as
        /// there is any input.
        /// </summary>
        static byte[] Encode(byte[] bytes, byte[] key)
        {
            int index = 0;
            for (int i = 0; i < bytes.Length; ++i)
            {
                bytes[i] ^= key[index];
                if (++index == key.Length) index = 0;
            }
            return bytes;
        }
    }
}
