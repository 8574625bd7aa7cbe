using System;
using System.Windows;

namespace AttribHideUnHide
{
    public partial class App : Application
    {
        /// <summary>
        /// With no saved password row yet (also before pathDetails.xml exists) SignUp opens,
        /// otherwise Login.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                if (clsShared.GetPathDetails().Tables[0].Rows.Count == 0)
                {
                    var objSignUp = new SignUp();
                        objSignUp.Show();
                }
                else
                {
                    var objLogin = new Login();
                        objLogin.Show();
                }
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
    }
}
