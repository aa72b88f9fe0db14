// Stand-in for the maker's file-encryption library ChangeMyFile (not to be had). What EncryptFile writes,
// DecryptFile2 reads back: AES with a random IV at the head of the file. The callers encrypt with a key text and
// decrypt with "", so the cipher key is fixed here and the key argument is not used. It reads no file written by
// the original library.
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ChangeMyFile
{
    public static class ChangeMyFile
    {
        private static byte[] CipherKey()
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes("Stubs.ChangeMyFile"));
            }
        }

        public static void EncryptFile(string src, string dst, string key)
        {
            byte[] plain = File.ReadAllBytes(src);
            using (Aes aes = Aes.Create())
            {
                aes.Key = CipherKey();
                aes.GenerateIV();
                using (FileStream fs = new FileStream(dst, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cs = new CryptoStream(fs, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(plain, 0, plain.Length);
                    }
                }
            }
        }

        public static byte[] DecryptFile2(string path, string key)
        {
            byte[] data = File.ReadAllBytes(path);
            using (Aes aes = Aes.Create())
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                System.Array.Copy(data, iv, iv.Length);
                aes.Key = CipherKey();
                aes.IV = iv;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    return dec.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                }
            }
        }
    }
}
