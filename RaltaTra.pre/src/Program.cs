/*
 * Starts a WinForms desktop program. Main makes the exe folder the current directory, sets up
 * visual styles, measures the screen DPI scale, then gets a license type and serial from Certify
 * before opening HouseOverviewForm with them. Certify reads a license code from the current user's
 * registry, checks it through clsCertification, and sets the shared static fields userTypeNo and
 * OutLimitDate. A missing code, a rejected check or any exception gives Demo with userTypeNo 1.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RaltaTra.pre
{
    public class Program
    {
        /// <summary>
        /// ライセンス種別　0：体験版(診断書作成不可)
        /// </summary>
        public enum LicenseType
        {
            Demo = 0,
            Test,
            Examination,
            Customer,
            TorvatorStaff
        }

        /// <summary>
        /// ファイル形式の種別　0：製品版、1：体験版(.fxml)、2：審査用、3：全形式
        /// </summary>
        public static int userTypeNo = 1;
        public static bool IsZENVONO_ = false;
        public static bool IsJBDP_ = false;
        public static string versinID = "Ver.3.0";
        public static string versinID_R1 = "Ver.1.0";
        public static float DPI_scale = 1.0F;
        public static string OutLimitDate = string.Empty;

        /// <summary>ライセンス情報のレジストリキー(ライセンス情報の削除と同じキー)</summary>
        public const string LicenseKey = "SOFTWARE\\Tatujin3";

        [STAThread]
        static void Main()
        {
            // lib, Temp, check はプログラムフォルダから探すため、カレントをexeのフォルダにする
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Scale relative to 96 DPI; a 144 DPI screen gives 144 / 96 = 1.5.
                DPI_scale = g.DpiX / 96F;
            }

            string serial;
            // Certify sets userTypeNo and OutLimitDate, so it runs before the form is created.
            LicenseType licenseType = Certify(LicenseKey, out serial);
            Application.Run(new HouseOverviewForm(serial, licenseType, IsJBDP_, true));
        }

        /// <summary>
        /// レジストリのライセンスコードを認証サーバーで確認する。
        /// コードが無い・認証されない・通信エラーの場合は体験版で起動する。
        /// </summary>
        public static LicenseType Certify(string subKey, out string serial)
        {
            serial = string.Empty;
            try
            {
                string code;
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
                {
                    // A missing subkey gives a null key, and a non-string value gives null through
                    // "as". Either one skips certification and falls to Demo.
                    code = key == null ? null : key.GetValue("LicenseCode") as string;
                }
                if (!string.IsNullOrEmpty(code))
                {
                    clsCertification cert = new clsCertification(code, Environment.MachineName);
                    // 認証結果コード 0 が認証済み、ステータスIDがライセンス種別
                    if (cert.ExecCertification() && cert.OutResultCode == 0
                        && cert.OutStatusID > 0 && Enum.IsDefined(typeof(LicenseType), cert.OutStatusID))
                    {
                        LicenseType type = (LicenseType)cert.OutStatusID;
                        OutLimitDate = cert.OutLimitDate;
                        // TorvatorStaff maps to 3, Examination to 2, and Test or Customer to 0.
                        // Demo never reaches this line because the status ID must be above 0.
                        userTypeNo = type == LicenseType.TorvatorStaff ? 3 : (type == LicenseType.Examination ? 2 : 0);
                        serial = code;
                        return type;
                    }
                }
            }
            catch (Exception)
            {
            }
            // 体験版
            OutLimitDate = string.Empty;
            userTypeNo = 1;
            return LicenseType.Demo;
        }

        /// <summary>
        /// ライセンス情報をレジストリから削除
        /// </summary>
        public static void RegistoryDelete(string subKey)
        {
            // Passing false means no exception is thrown when the subkey does not exist.
            Registry.CurrentUser.DeleteSubKeyTree(subKey, false);
        }
    }
}
