/*
 * Authenticates a license code and machine name against a remote server and exposes the server's
 * answer through read-only properties. Init hashes the license code into a 32-character hex string
 * that serves as the cipher IV. ExecCertification encrypts "license,machine" with the fixed key
 * and that IV, posts the IV and Base64 ciphertext to the URL read from the executable's
 * configuration, and decrypts the reply with the same key and IV. Init must succeed before
 * ExecCertification; the two-argument constructor calls it, but with the default constructor the
 * caller must set both inputs and call Init.
 */
using System;
using System.Net;
using System.Collections.Specialized;

namespace RaltaTra.pre
{
    /// <summary>
    /// ネット認証クラス
    /// </summary>
    class clsCertification
    {
        /// <summary>認証サーバーから戻り値の項目数</summary>
        private const int RETNUM = 6;

        /// <summary>暗号化キー</summary>
        private const string KEYSTR = "YOUR_32_BYTE_ENCRYPTION_KEY_HERE";

        /// <summary>認証サーバーのURL(App.config の LicenceServerUrl)</summary>
        private static readonly string URL = System.Configuration.ConfigurationManager.OpenExeConfiguration(typeof(clsCertification).Assembly.Location).AppSettings.Settings["LicenceServerUrl"].Value;

        #region メンバー変数
        /// <summary>
        /// ステータスID(認証用)
        /// </summary>
        private int _outStatusID = 0;

        /// <summary>
        /// 初期ベクトル
        /// </summary>
        private string _ivstr = "";

        /// <summary>
        /// ライセンスコード
        /// </summary>
        private string _inLicenseCode = "";
        /// <summary>
        /// マシン名
        /// </summary>
        private string _inMachineName = "";

        /// <summary>
        /// 認証結果コード
        /// </summary>
        private int _outResultCode = 90;
        /// <summary>
        /// 認証ステータス
        /// </summary>
        private string _outStatus = "";
        /// <summary>
        /// 期限日
        /// </summary>
        private string _outLimitDate = "";
        /// <summary>
        /// 会社名
        /// </summary>
        private string _outCompanyName = "";
        /// <summary>
        /// ユーザー名
        /// </summary>
        private string _outUserName = "";

        #endregion

        #region コンストラクタ、デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsCertification()
        {

        }

        /// <summary>
        /// オーバーロードコンストラクタ
        /// </summary>
        public clsCertification(string licensecode, string machinename)
        {
            _inLicenseCode = licensecode;
            _inMachineName = machinename;
            // The result of Init is discarded here, so an empty license code or machine name
            // leaves the IV empty and a later ExecCertification returns false.
            Init();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// Stays empty until Init succeeds.
        /// </summary>
        public string Ivstr
        {
            get
            {
                return _ivstr;
            }
        }
        public string InLicenseCode
        {
            get
            {
                return _inLicenseCode;
            }
            set
            {
                _inLicenseCode = value;
            }
        }
        public string InMachineName
        {
            get
            {
                return _inMachineName;
            }
            set
            {
                _inMachineName = value;
            }
        }
        /// <summary>
        /// Starts at 90 and is set back to 90 whenever the reply has the wrong field count or a
        /// non-numeric first field.
        /// </summary>
        public int OutResultCode
        {
            get
            {
                return _outResultCode;
            }
        }
        public int OutStatusID
        {
            get
            {
                return _outStatusID;
            }
        }
        public string OutStatus
        {
            get
            {
                return _outStatus;
            }
        }
        public string OutLimitDate
        {
            get
            {
                return _outLimitDate;
            }
        }
        public string OutCompanyName
        {
            get
            {
                return _outCompanyName;
            }
        }
        public string OutUserName
        {
            get
            {
                return _outUserName;
            }
        }

        #endregion

        #region メソッド
        /// <summary>
        /// ネット認証初期化
        /// </summary>
        public bool Init()
        {
            try
            {
                // Both inputs are required even though only the license code feeds the hash; when
                // either is empty, any IV from an earlier Init is kept.
                if (_inLicenseCode != "" && _inMachineName != "")
                {
                    //ライセンスコードからhash値を取得し、初期ベクトルを求める
                    byte[] bytesBuffer = System.Text.Encoding.UTF8.GetBytes(_inLicenseCode);

                    System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    byte[] bytesHash = md5.ComputeHash(bytesBuffer);
                    md5.Clear();

                    //初期ベクトル
                    _ivstr = System.BitConverter.ToString(bytesHash).ToLower().Replace("-", "");
                    // The IV string now holds 32 lowercase hex characters, e.g. hash bytes
                    // 0xAB,0x01 become "AB-01" and then "ab01"; its 32 UTF-8 bytes match the
                    // 256-bit block size set in EncryptString and DecryptString.
                    return true;
                }
                else
                {
                    // The missing input is reported only on the console; callers learn of it
                    // through the false result.
                    Console.WriteLine("必要な情報が不足しています。");
                    return false;
                }

            }
            catch (Exception e)
            {
                // Any exception raised while hashing is passed on to the caller.
                throw e;
            }
        }

        /// <summary>
        /// ネット認証実行
        /// </summary>
        public bool ExecCertification()
        {
            try
            {
                // Without the IV string the cipher could not be configured, so calls made before a
                // successful Init stop here.
                if (_ivstr == "")
                {
                    Console.WriteLine("初期ベクトルが未生成です。Init()を実行してください。");
                    return false;
                }

                //ライセンスキー、マシン名のAES256で暗号化して、文字列に変換
                string strcnvInfo = EncryptString(_inLicenseCode + "," + _inMachineName, KEYSTR, _ivstr);

                //初期ベクトルと暗号化した情報を結合した値
                string strEncData = _ivstr + "," + strcnvInfo;

                //認証サーバーと通信し、認証結果を取得(戻り値は[認証結果コード, ステータスID,ステータス,期限日,会社名,ユーザー名])
                WebClient wc = new WebClient();
                // The IV is sent unencrypted ahead of the comma so the server can rebuild it;
                // Base64 text never contains a comma, so the split point is unambiguous.
                var reqCollection = new NameValueCollection();
                reqCollection.Add("encData", strEncData);
                // UploadValues POSTs the collection as form-encoded data and returns the raw
                // response body; a network or HTTP error throws and reaches the catch below.
                byte[] responseData = wc.UploadValues(URL, reqCollection);
                wc.Dispose();

                // A leading UTF-8 byte order mark would otherwise become part of the Base64 text
                // and make decoding fail.
                responseData = DeleteBOM(responseData);

                // DecryptString returns an empty string on a decoding error, which splits into one
                // element and so falls into the failure branch.
                string[] arrRet = DecryptString(System.Text.Encoding.UTF8.GetString(responseData), KEYSTR, _ivstr).Split(',');

                //基本は認証結果コードが戻ることになっている
                if (arrRet.Length == RETNUM)
                {
                    // A non-numeric result code becomes 90, yet the other fields are still copied
                    // and true is still returned.
                    if (!(int.TryParse(arrRet[0], out _outResultCode)))
                    {
                        _outResultCode = 90;
                    }

                    //認証情報を取得する
                    int.TryParse(arrRet[1], out _outStatusID);
                    // The status ID parsed above is 0 when the second field is not an integer.
                    _outStatus = arrRet[2];
                    _outLimitDate = arrRet[3];
                    _outCompanyName = arrRet[4];
                    // A comma inside any text field would shift the count away from six, so none
                    // of these fields can contain one.
                    _outUserName = arrRet[5];

                    //通信の確立ができ、戻り値の項目数が期待通りなら true
                    return true;

                }
                else
                {
                    //認証に失敗したので、認証コード "90" を出力する
                    _outResultCode = 90;
                    // Status, date, company and user values from an earlier successful call are
                    // left as they were.
                    return false;
                }
            }
            catch (Exception e)
            {
                // Web request errors and cipher setup errors reach the caller instead of a false
                // result.
                throw e;
            }
        }

        /// <summary>
        /// 暗号化した文字列を返す(AES256)
        /// </summary>
        /// <param name="data">暗号対象文字列</param>
        /// <param name="KeyString">キー</param>
        /// <param name="IVString">初期ベクトル</param>
        private static string EncryptString(string data, string KeyString, string IVString)
        {
            // Key and IV are used as raw UTF-8 bytes, so the key must encode to 16, 24 or 32 bytes
            // and the IV to exactly 32; otherwise the setters below throw before the try block.
            byte[] key = System.Text.Encoding.UTF8.GetBytes(KeyString);
            byte[] iv = System.Text.Encoding.UTF8.GetBytes(IVString);

            string strRet = null;

            System.Security.Cryptography.RijndaelManaged r = new System.Security.Cryptography.RijndaelManaged();
            // A 256-bit block is wider than the 128-bit AES block, so the server must use this
            // block size as well as CBC mode and zero padding.
            r.BlockSize = 256;
            r.Key = key;
            r.IV = iv;
            r.Mode = System.Security.Cryptography.CipherMode.CBC;
            r.Padding = System.Security.Cryptography.PaddingMode.Zeros;

            try
            {
                System.IO.MemoryStream msEncrypt = new System.IO.MemoryStream();
                using (System.Security.Cryptography.CryptoStream csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, r.CreateEncryptor(key, iv), System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    using (System.IO.StreamWriter swEncrypt = new System.IO.StreamWriter(csEncrypt))
                    {
                        //暗号化する文字列を書き込む
                        swEncrypt.Write(data);
                        // Closing the writer flushes it and closes the CryptoStream, which writes
                        // the final block; ToArray must come after this or the last block would be
                        // missing.
                        swEncrypt.Close();
                    }

                    csEncrypt.Close();
                }
                // ToArray still works after the CryptoStream has closed the MemoryStream.
                strRet = Convert.ToBase64String(msEncrypt.ToArray());
                msEncrypt.Close();
            }
            catch (Exception e)
            {
                // Errors here are only logged and null is returned, which ExecCertification
                // concatenates as an empty ciphertext.
                Console.WriteLine("エラー発生: {0}", e.Message);
            }
            finally
            {
                // Runs on success and failure alike, releasing the key material held by the cipher
                // object.
                r.Clear();
            }

            return strRet;
        }

        /// <summary>
        /// 復号化した文字列を返す(AES256)
        /// </summary>
        /// <param name="encData">暗号文字列</param>
        /// <param name="KeyString">キー</param>
        /// <param name="IVString">初期ベクトル</param>
        private static string DecryptString(string encData, string KeyString, string IVString)
        {
            //戻り値初期化
            string strRet = "";

            //キー、初期ベクトルをバイトに変換
            byte[] key = System.Text.Encoding.UTF8.GetBytes(KeyString);
            byte[] iv = System.Text.Encoding.UTF8.GetBytes(IVString);

            //復号化
            System.Security.Cryptography.RijndaelManaged r = new System.Security.Cryptography.RijndaelManaged();
            r.BlockSize = 256;
            r.Key = key;
            r.IV = iv;
            r.Mode = System.Security.Cryptography.CipherMode.CBC;
            r.Padding = System.Security.Cryptography.PaddingMode.Zeros;

            try
            {
                // Invalid Base64 throws here and is logged below, leaving the empty result.
                using (var msDecrypt = new System.IO.MemoryStream(
                    System.Convert.FromBase64String(encData)))
                {
                    using (var csDecrypt = new System.Security.Cryptography.CryptoStream(
                        msDecrypt,
                        r.CreateDecryptor(key, iv),
                        System.Security.Cryptography.CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new System.IO.StreamReader(csDecrypt))
                        {
                            // The text is read as UTF-8; zero bytes padding the final block are
                            // not removed by the decryptor and remain in the returned text.
                            strRet = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Covers bad Base64 or a ciphertext whose length is not a whole number of blocks;
                // the caller sees only an empty string.
                Console.WriteLine("エラー発生: {0}", e.Message);
            }
            finally
            {
                r.Clear();
            }

            return strRet;
        }

        /// <summary>
        /// BOMを削除する
        /// </summary>
        /// <param name="inData"></param>
        private static byte[] DeleteBOM(byte[] inData)
        {
            //先頭にBOM（0xEFBBBF）がある場合は削除して返す
            if (inData.Length > 3 && inData[0] == 0xEF && inData[1] == 0xBB && inData[2] == 0xBF)
            {
                // The check needs more than three bytes, so a body of exactly the three BOM bytes
                // is returned unchanged; a 10-byte body starting EF BB BF yields a 7-byte copy of
                // bytes 3 to 9.
                byte[] arrBuf = new byte[inData.Length - 3];
                for (int i = 3; i < inData.Length; i++)
                {
                    arrBuf[i - 3] = inData[i];
                }

                return arrBuf;
            }

            // Bodies without a leading BOM come back as the same array, not a copy.
            return inData;
        }

        #endregion

    }
}
