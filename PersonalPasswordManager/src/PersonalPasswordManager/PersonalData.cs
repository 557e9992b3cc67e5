/*
 * Keeps the program's users and their saved entries in memory and moves them to and from an XML
 * file beside the executable. One shared PersonalDataHelper holds the list. LoadPersonalData
 * rebuilds the list from the file, Login picks the matching user as the current one, and
 * SavePersonalData writes the whole list back. Each Person or Item element keeps its fields in a
 * single Property attribute: the fields are joined with the "|*|*|" separator, HTML-encoded, and
 * then RC2-encrypted through PersonalPasswordSecurityHelper. Loading undoes these steps in the
 * reverse order.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;


namespace PersonalPasswordManager
{
    public class PersonalDataHelper
    {
        /// <summary>
        /// Backing field for the shared instance; it is created on first use by
        /// ZzPersonalDataHelper.
        /// </summary>
        private static PersonalDataHelper m_tPersonalDataHelper;
        /// <summary>
        /// All users read by LoadPersonalData; each load replaces it with a new list, so a
        /// reference to the old list stops seeing changes.
        /// </summary>
        public List<PersonData> m_tPersonData = new List<PersonData>();
        /// <summary>
        /// Set by Login to the matching object from m_tPersonData; stays null until a login
        /// succeeds.
        /// </summary>
        public PersonData m_tCurPersonData;
        private string m_strCfg = "";

        public PersonalDataHelper()
        {
            // Full path of the data file, both read and written by this class: the executable's
            // folder plus PersonalData.xml.
            m_strCfg = Application.StartupPath + @"\PersonalData.xml";
        }

        /// <summary>
        /// Creates the instance on the first read and returns that same instance on every later
        /// read.
        /// </summary>
        public static PersonalDataHelper ZzPersonalDataHelper
        {
            get
            {
                if (m_tPersonalDataHelper == null)
                {
                    m_tPersonalDataHelper = new PersonalDataHelper();
                }

                return m_tPersonalDataHelper;
            }
        }

        /// <summary>
        /// Scans users in list order and stops at the first one whose name and password both equal
        /// the inputs by case-sensitive ordinal comparison. On a match it records that user as
        /// current and returns true; otherwise it leaves m_tCurPersonData as it was and returns
        /// false.
        /// </summary>
        public bool Login(string strName, string strPwd)
        {
            foreach (PersonData person in m_tPersonData)
            {
                if (person.m_strName==strName && person.m_strPWD==strPwd)
                {
                    m_tCurPersonData = person;
                    return true;
                }
            }
            return false;
        }

        public void LoadPersonalData()
        {
            // Replaced first, so a reload never keeps users from an earlier load and a missing
            // file leaves an empty list.
            m_tPersonData = new List<PersonData>();

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A missing file throws FileNotFoundException, which is caught at the end and
                // leaves the list empty; any other load or parse exception reaches the caller.
                xmlDoc.Load(m_strCfg);

                PersonData aData = new PersonData();
                string strDecrypt = "";
                string[] strPackage = null;
                PersonalDataItem aDataItem = new PersonalDataItem();

                for (int i = 0; i < xmlDoc.DocumentElement.ChildNodes.Count; i++)
                {
                    XmlNode xmlNode1 = xmlDoc.DocumentElement.ChildNodes[i];

                    // Only direct Person children of the root element count; other elements are
                    // skipped.
                    if (xmlNode1.Name == "Person")
                    {
                        // Any failure inside one Person drops that whole person and loading moves
                        // on to the next. Examples are a missing Property attribute (null
                        // dereference) or a decrypted value with fewer than two fields.
                        try
                        {
                            aData = new PersonData();
                            strDecrypt = xmlNode1.Attributes["Property"].Value;
                            strDecrypt = PersonalPasswordSecurityHelper.Decrypt(strDecrypt);

                            // Example: the decrypted text "a|*|*|b" splits into ["a", "b"]; any
                            // fields beyond the second are ignored.
                            strPackage = strDecrypt.Split(new string[]{"|*|*|"}, StringSplitOptions.None);
                            aData.m_strName = strPackage[0];
                            aData.m_strPWD = strPackage[1];

                            aData.m_lstListItems = new List<PersonalDataItem>();
                            for (int j = 0; j < xmlNode1.ChildNodes.Count; j++)
                            {
                                XmlNode xmlNode2 = xmlNode1.ChildNodes[j];
                                if (xmlNode2.Name == "Item")
                                {
                                    // A broken Item is skipped by itself, so the person still
                                    // loads with the items that did decode; each item needs at
                                    // least four fields.
                                    try
                                    {
                                        aDataItem = new PersonalDataItem();
                                        strDecrypt = xmlNode2.Attributes["Property"].Value;
                                        strDecrypt = PersonalPasswordSecurityHelper.Decrypt(strDecrypt);

                                        strPackage = strDecrypt.Split(new string[] { "|*|*|" }, StringSplitOptions.None);
                                        aDataItem.m_strTitle = strPackage[0];
                                        aDataItem.m_strName = strPackage[1];
                                        aDataItem.m_strPwd = strPackage[2];
                                        aDataItem.m_strPwd2 = strPackage[3];

                                        aData.m_lstListItems.Add(aDataItem);
                                    }
                                    catch{}
                                }
                            }
                            // Added only after its items were read, so a person whose own Property
                            // fails never reaches the list.
                            m_tPersonData.Add(aData);
                        }
                        catch{}
                    }
                }
            }
            catch (FileNotFoundException) { }
        }

        /// <summary>
        /// Rebuilds the whole file as one string and overwrites the old file. Base64 ciphertext
        /// contains no quote characters, so it fits inside the single-quoted attributes.
        /// </summary>
        public void SavePersonalData()
        {
            string strXml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n"
                            + "<Personal>\r\n";
            string strProperty = "";

            foreach (PersonData aData in m_tPersonData)
            {
                // Field order must match the indexes LoadPersonalData reads: name at 0, password
                // at 1.
                strProperty = aData.m_strName + "|*|*|" + aData.m_strPWD;
                strProperty = PersonalPasswordSecurityHelper.Encrypt(strProperty);
                strXml += string.Format("\t<Person Property='{0}'>\r\n", strProperty);

                foreach (PersonalDataItem aDataItem in aData.m_lstListItems)
                {
                    // Four fields in the order title, name, password, second password, matching
                    // indexes 0 to 3 on load.
                    strProperty = string.Format("{0}|*|*|{1}|*|*|{2}|*|*|{3}", aDataItem.m_strTitle, aDataItem.m_strName, aDataItem.m_strPwd, aDataItem.m_strPwd2);
                    strProperty = PersonalPasswordSecurityHelper.Encrypt(strProperty);

                    strXml += string.Format("\t\t<Item Property='{0}'/>\r\n", strProperty);
                }

                strXml += "\t</Person>\r\n";
            }

            strXml += "</Personal>";

            try
            {
                // false means overwrite rather than append; the text is written as UTF-8 to match
                // the header's declared encoding.
                using(StreamWriter writer = new StreamWriter(m_strCfg, false, Encoding.UTF8))
                {
                    writer.Write(strXml);
                }
            }
            catch (Exception ex)
            {
                // The failure is only shown in a message box; the caller gets no signal that
                // nothing was saved.
                MessageBox.Show("保存数据失败！\r\n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// One user: login name, password and that user's entries; the list is null on a new instance
    /// until it is set.
    /// </summary>
    public class PersonData
    {
        public string m_strName;
        public string m_strPWD;
        public List<PersonalDataItem> m_lstListItems;
    }

    /// <summary>
    /// One saved entry of a user, with a title, a name and two password fields.
    /// </summary>
    public class PersonalDataItem
    {
        public string m_strTitle;
        public string m_strName;
        public string m_strPwd;
        public string m_strPwd2;
    }

    /// <summary>
    /// Gives save and load one shared key and IV pair for RC2.
    /// </summary>
    internal static class PersonalPasswordSecurityHelper
    {
        public static string Encrypt(string strSource)
        {
            string strEncode = System.Web.HttpUtility.HtmlEncode(strSource);
            // HTML-encoding runs before encryption and HTML-decoding after decryption, so Encrypt
            // and Decrypt undo each other only when used in this order.
            return ZzCryptographyHelper.RC2CryptographyEncrypt(strEncode, "ENCRYPTION_KEY_PLACEHOLDER", "ENCRYPTION_KEY_PLACEHOLDER");
        }

        public static string Decrypt(string strSource)
        {
            // A value that fails to decrypt comes back as an empty string; it decodes to an empty
            // string, and the caller's field indexing then fails.
            string strDecrypt = ZzCryptographyHelper.RC2CryptographyDecrypt(strSource, "ENCRYPTION_KEY_PLACEHOLDER", "ENCRYPTION_KEY_PLACEHOLDER");
            return System.Web.HttpUtility.HtmlDecode(strDecrypt);
        }
    }
}
