using System.Reflection;
using System.Windows.Forms;

namespace GalvaLin
{
    /// <summary>
    /// 关于：the add-in's name and version.
    /// </summary>
    public partial class DlgAbout : Form
    {
        public DlgAbout()
        {
            InitializeComponent();
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            labName.Text = name.Name + " " + name.Version.ToString(2);
        }
    }
}
