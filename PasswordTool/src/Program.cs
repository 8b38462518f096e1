/*
 * Sets or clears the password kept in Setting.xml through ParentControlCfg. The all-user
 * UserData\Setting.xml is used when it exists, otherwise Setting.xml in the working directory.
 * With an argument, the password is rebuilt from the encoded parameter and its MD5 hash, length
 * and a checked flag are stored. Without one, the user is asked and, on OK, those three values are
 * emptied.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Utils = ZenneVio.RenmeVex.Utils;

namespace PasswordTool
{
    class Program
    {
        static void Main(string[] args)
        {
            Utils.ParentControlCfg.FilePath = Path.Combine(Utils.Folder.GetAllUserSoftwareExtendFolder(), @"UserData\Setting.xml");
            FileInfo file=new FileInfo(Utils.ParentControlCfg.FilePath);
            if (!file.Exists) Utils.ParentControlCfg.FilePath = Directory.GetCurrentDirectory() + @"\Setting.xml";
            if (args.Length > 0)
            {
                // The parameter reads "N|indexes;password": N is the length of the index list
                // including one trailing separator. For example, "4|2;5;abcdef" gives the password
                // "abcdef" and the indexes "2;5". With "0|abc", the password is "abc" and no
                // spaces are added.
                string strParam = args[0];
                int indexListLength = int.Parse(strParam.Substring(0, strParam.IndexOf('|')));
                string strPassword = strParam.Substring(strParam.IndexOf('|') + 1 + indexListLength);

                if (indexListLength > 0)
                {
                    // Taking N minus one characters drops the separator that ends the list.
                    string strSpaceIndexes = strParam.Substring(strParam.IndexOf('|') + 1, indexListLength - 1);
                    int intIndex;
                    foreach (string strIndex in strSpaceIndexes.Split(';'))
                    {
                        intIndex = int.Parse(strIndex);
                        // Indexes apply in order to the growing string: "abcdef" becomes "ab
                        // cdef", then "ab cd ef". The stored length counts these spaces.
                        strPassword = strPassword.Substring(0, intIndex) + " "+strPassword.Substring(intIndex);
                    }
                }
                
                string strMD5 = Utils.ParentControlCfg.MD5Encrypt(strPassword);
                Utils.ParentControlCfg.SetCfgValue("PasswordSave", strMD5);
                Utils.ParentControlCfg.SetCfgValue("PasswordLength", strPassword.Length.ToString());
                Utils.ParentControlCfg.SetCfgValue("PasswordChecked", "True");
            }
            else
            {
                Utils.ResourceCulture rc = new Utils.ResourceCulture();
                PasswordTool.Resources.Strings.Culture = rc.CI;

                // file still describes the all-user path tested at the start.
                if (file.Exists) Utils.ParentControlCfg.FilePath = Path.Combine(Utils.Folder.GetAllUserSoftwareExtendFolder(), @"UserData\Setting.xml");
                if (MessageBox.Show(PasswordTool.Resources.Strings.PasswordReset, "", System.Windows.Forms.MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    Utils.ParentControlCfg.SetCfgValue("PasswordSave", "");
                    Utils.ParentControlCfg.SetCfgValue("PasswordLength", "0");
                    Utils.ParentControlCfg.SetCfgValue("PasswordChecked", "False");
                }
            }
        }
    }
}
