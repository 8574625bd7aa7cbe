/*
 * Checks the typed password against the hash stored in the first row of the first table of
 * pathDetails.xml. On a match it opens Summary and closes itself; a wrong password shows a message
 * and selects the typed text for retyping.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace AttribHideUnHide
{
    public partial class Login : Window
    {
        public Login()
        {
            InitializeComponent();
            txtPassword.Focus();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box does nothing, so pressing Enter with no input gives no message.
                if(txtPassword.Password.Length > 0)
                {
                    var objDataSet = clsShared.GetPathDetails();
                    string DBPassword = objDataSet.Tables[0].Rows[0]["password"].ToString();
                    if (clsShared.VerifyPassword(txtPassword.Password, DBPassword))
                    {
                        var objSummary = new Summary();
                            objSummary.Show();
                            this.Close();
                        
                    }
                    else
                    {
                        MessageBox.Show("Incorrect password.");
                        txtPassword.SelectAll();
                    }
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
                    // Button_Click reads neither sender nor e, so calling it with nulls runs the
                    // same check as a click.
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
