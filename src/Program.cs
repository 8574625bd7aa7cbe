using System.Windows;

namespace AttribHideUnHide
{
    public partial class App : Application
    {
    }
}
