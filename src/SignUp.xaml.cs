/*
 * Creates the first password record: it hashes the typed text, adds a row to the first table of
 * the data loaded by clsShared.GetPathDetails, writes everything to pathDetails.xml and opens
 * Login. App startup shows this window while that table has no rows.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace AttribHideUnHide
{
    public partial class SignUp : Window
    {
        public SignUp()
        {
            InitializeComponent();
            txtPassword.Focus();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(txtPassword.Text.Length > 0)
                {
                    var objDataSet = clsShared.GetPathDetails();
                    
                    DataRow objDrow;
                    // NewRow takes the table's columns, but the row belongs to no collection until
                    // Rows.Add below, so it is not written before then.
                    objDrow = objDataSet.Tables[0].NewRow();
                        objDrow["name"] = clsShared.stringUsername;
                        objDrow["password"] = clsShared.HashPassword(txtPassword.Text);
                        objDrow["created_at"] = clsShared.stringUsermachinename;
                        objDrow["created_by"] = clsShared.stringUserDomain+"/"+clsShared.stringUsername;
                        objDrow["created_on"] = clsShared.GetCurrentDateTime();
                        // Created and modified fields start with the same machine and user;
                        // ResetPassowrd later changes only the modified ones.
                        objDrow["modified_at"] = clsShared.stringUsermachinename;
                        objDrow["modified_by"] = clsShared.stringUserDomain+"/"+clsShared.stringUsername;
                        objDrow["modified_on"] = clsShared.GetCurrentDateTime();
                    objDataSet.Tables[0].Rows.Add(objDrow);
                    // The relative file name resolves against the current working directory, the
                    // same place GetPathDetails reads from.
                    objDataSet.WriteXml("pathDetails.xml", XmlWriteMode.WriteSchema);    
                    
                    var objLogin = new Login();
                        objLogin.Show();
                        this.Close();
                }
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    Button_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
    }
}
