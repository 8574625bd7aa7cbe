/*
 * Holds the static state and helpers shared by the windows: loading pathDetails.xml as a two-table
 * DataSet, hashing and checking passwords, adding a tracked path, making a time stamp and
 * reporting errors in message boxes. GetPathDetails builds a new DataSet on every call, either
 * read from the file or, when no file exists, created empty with the password table first and the
 * paths table second. Callers edit that copy and write it back themselves. Table order matters
 * because every caller uses Tables[0] for the password row and Tables[1] for paths.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Xml;

namespace AttribHideUnHide
{
    public static class clsShared
    {
            #region Variables
            /// <summary>
            /// These values are read once when the class is first used; they fill the created and
            /// modified columns as machine name and domain/user.
            /// </summary>
            public static string stringUsername = Environment.UserName;
            public static string stringUserDomain = Environment.UserDomainName;
            public static string stringUsermachinename = Environment.MachineName;
            public static string stringSelectedPath = "";
            public static DataSet objDataSetPathDetails = null; 
            #endregion Variables
        
            #region clsFunctions
            public static DataSet GetPathDetails()
            {
                string stringPathDetails = "pathDetails.xml";
                DataSet objDataSet = new DataSet();

                if(File.Exists(stringPathDetails))
                {
                    // DTDs are refused and no resolver is set, so a file containing a DTD fails to
                    // load and no external resource is fetched.
                    using (XmlReader objXmlReader = XmlReader.Create(stringPathDetails, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        objDataSet.ReadXml(objXmlReader, XmlReadMode.Auto);
                }
                else
                {
                    // With no file, the tables exist only in memory and nothing is written until a
                    // caller saves, so App startup sees zero password rows and opens SignUp.
                    DataTable objDt = new DataTable();
                        objDt.Columns.Add("name",typeof(string));
                        objDt.Columns.Add("password",typeof(string));
                        objDt.Columns.Add("created_at",typeof(string));
                        objDt.Columns.Add("created_by",typeof(string));
                        objDt.Columns.Add("created_on",typeof(string));
                        objDt.Columns.Add("modified_at",typeof(string));
                        objDt.Columns.Add("modified_by",typeof(string));
                        objDt.Columns.Add("modified_on",typeof(string));
                    objDataSet.Tables.Add(objDt);   
                    
                    DataTable objDtMainTable = new DataTable();
                        // AutoIncrement numbers each new row, giving the id that Summary's buttons
                        // look rows up by.
                        objDtMainTable.Columns.Add("id",typeof(string)).AutoIncrement=true;
                        objDtMainTable.Columns.Add("path",typeof(string));
                        objDtMainTable.Columns.Add("current_status",typeof(string));
                        objDtMainTable.Columns.Add("created_at",typeof(string));
                        objDtMainTable.Columns.Add("created_by",typeof(string));
                        objDtMainTable.Columns.Add("created_on",typeof(string));
                        objDtMainTable.Columns.Add("modified_at",typeof(string));
                        objDtMainTable.Columns.Add("modified_by",typeof(string));
                        objDtMainTable.Columns.Add("modified_on",typeof(string));
                    objDataSet.Tables.Add(objDtMainTable);
                    
                }
                return objDataSet;
            }
            
            public static string GetCurrentDateTime()
            {
                // The stamp is day-month-year with a 12-hour clock and an AM/PM marker; ToUpper
                // makes the marker upper case, and the result is stored as text.
                return DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss tt").ToUpper();
            }
            
            
            public static string HashPassword(string password)
            {
                // Each call draws a fresh random salt, so hashing the same password twice gives
                // different strings; VerifyPassword reads the salt back from the stored value.
                using (RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider())
                {
                    byte[] salt = new byte[SaltSize];
                    rngCsp.GetBytes(salt);
                    
                    using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations))
                    {
                        byte[] hash = pbkdf2.GetBytes(HashSize);
                        
                        // The layout is salt then hash: 16 + 20 = 36 bytes, which Base64 turns
                        // into 48 characters.
                        byte[] hashBytes = new byte[SaltSize + HashSize];
                        Array.Copy(salt, 0, hashBytes, 0, SaltSize);
                        Array.Copy(hash, 0, hashBytes, SaltSize, HashSize);
                        
                        return Convert.ToBase64String(hashBytes);
                    }
                }
            }
            
            public static bool VerifyPassword(string password, string hashedPassword)
            {
                // A value that is not Base64 throws FormatException here, and one shorter than 36
                // bytes throws in Array.Copy; the callers' catch blocks report either.
                byte[] hashBytes = Convert.FromBase64String(hashedPassword);
                
                byte[] salt = new byte[SaltSize];
                Array.Copy(hashBytes, 0, salt, 0, SaltSize);
                
                byte[] hash = new byte[HashSize];
                Array.Copy(hashBytes, SaltSize, hash, 0, HashSize);
                
                // The same iteration count and, for this constructor, the same default HMAC-SHA1
                // as in HashPassword must be used, or the recomputed hash never matches.
                using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations))
                {
                    byte[] computedHash = pbkdf2.GetBytes(HashSize);
                    
                    for (int i = 0; i < HashSize; i++)
                    {
                        if (hash[i] != computedHash[i])
                        {
                            return false;
                        }
                    }
                }
                
                return true;
            }
          
            /// <summary>
            /// Stored hashes depend on these three values; changing any of them makes passwords
            /// saved earlier fail verification.
            /// </summary>
            private const int SaltSize = 16;
            private const int HashSize = 20;
            private const int Iterations = 10000;
            
            public static void AddtoXml(string stringPath)
            {
                DataSet objDataSet = GetPathDetails();
                // Single quotes are doubled so the path can sit inside the filter literal; for
                // example, it's becomes 'it''s'. A match means the path is already tracked, and
                // nothing is written.
                if(objDataSet.Tables[1].Select("path = '"+stringPath?.Replace("'", "''")+"'").Length == 0)
                {
                    
                    DataRow objDrow;
                    objDrow = objDataSet.Tables[1].NewRow();
                        objDrow["path"] = stringPath;
                        objDrow["current_status"] = "Visible";
                        objDrow["created_at"] = stringUsermachinename;
                        objDrow["created_by"] = stringUserDomain+"/"+stringUsername;
                        objDrow["created_on"] = GetCurrentDateTime();
                        objDrow["modified_at"] = stringUsermachinename;
                        objDrow["modified_by"] = stringUserDomain+"/"+stringUsername;
                        objDrow["modified_on"] = GetCurrentDateTime();
                    objDataSet.Tables[1].Rows.Add(objDrow);
                    objDataSet.WriteXml("pathDetails.xml",XmlWriteMode.WriteSchema);
                }else{
                    // A duplicate only shows a message and returns normally, so callers carry on
                    // as if it had been added.
                    MessageBox.Show("Given path is exists: "+stringPath);
                }
            }

            #endregion clsFunctions
        
            #region Error Handling
            /// <summary>
            /// Both methods show a message box; if that box itself throws, a second box with the
            /// new exception's message is tried, and a failure there propagates to the caller.
            /// </summary>
            public static void ShowMessage(string stringMsg)
            {
                try
                {
                    MessageBox.Show(stringMsg);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            public static void HandleException(Exception objException)
            {
                try
                {
                    MessageBox.Show(objException.Message);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            #endregion Error Handling
    }
}
