// Stand-in for the host application: only the members that the control uses.
namespace Ixtelin.Synapse3.Model
{
    public class PluginModel
    {
        public string Name { get; set; }
        public string PluginCode { get; set; }
        public string Type { get; set; }
    }
}
