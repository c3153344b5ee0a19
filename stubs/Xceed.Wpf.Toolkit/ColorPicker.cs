// Stand-in for the Xceed WPF toolkit, which no package registry reachable here serves.
// The program declares ColorPicker fields and uses none of their members, so this is a plain control.
namespace Xceed.Wpf.Toolkit
{
    public class ColorPicker : System.Windows.Controls.Control
    {
    }
}
