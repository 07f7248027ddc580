// Stand-in for the host application's tab menu: it shows what its DataContext binds into it.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.DynamicTabMenuControl
{
    public class TabMenu : ContentControl
    {
    }
}
