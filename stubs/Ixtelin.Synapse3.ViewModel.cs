// Stand-in for the host application: only the members that the control uses.
using Ixtelin.Synapse3.Model;
using System.ComponentModel;

namespace Ixtelin.Synapse3.ViewModel
{
    public class TabMenuVM : INotifyPropertyChanged
    {
        PluginModel _curentPlugin;

        public event PropertyChangedEventHandler PropertyChanged;

        public PluginModel CurentPlugin
        {
            get { return _curentPlugin; }
            set
            {
                _curentPlugin = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurentPlugin)));
            }
        }
    }
}
