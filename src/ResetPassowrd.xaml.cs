/*
 * Replaces the stored password: it hashes the new text, overwrites the first row of the first
 * table of pathDetails.xml together with that row's modified fields, writes the whole file back
 * and returns to Login.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace AttribHideUnHide
{
    public partial class ResetPassowrd : Window
    {
        public ResetPassowrd()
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
                    // Only the name, password and modified fields change here; the row's created
                    // fields keep the values SignUp wrote.
                    objDrow = objDataSet.Tables[0].Rows[0];
                        objDrow["name"] = clsShared.stringUsername;
                        objDrow["password"] = clsShared.HashPassword(txtPassword.Text);
                        objDrow["modified_at"] = clsShared.stringUsermachinename;
                        objDrow["modified_by"] = clsShared.stringUserDomain+"/"+clsShared.stringUsername;
                        objDrow["modified_on"] = clsShared.GetCurrentDateTime();
                    // WriteSchema stores the table and column definitions in the file, so the next
                    // GetPathDetails reads them back instead of inferring them from the data.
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
                    // Enter runs the same handler as the button; sender and e are not read there.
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
