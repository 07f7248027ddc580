// Stand-in for the host application: only the members that the control uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixtelin.Synapse3.Common
{
    public class DeviceEventsClient
    {
        static readonly DeviceEventsClient _instance = new DeviceEventsClient();

        public event Action<Guid> OnLightPacSwitched;

        public static DeviceEventsClient getInstance()
        {
            return _instance;
        }

        internal void RaiseLightPacSwitched(Guid pac)
        {
            OnLightPacSwitched?.Invoke(pac);
        }
    }

    public class DeviceInfo
    {
        public int Product_ID { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public int Vendor_ID { get; set; }
        public IntPtr Handle { get; set; }
    }

    public class ApplicationSetting
    {
        static readonly ApplicationSetting _instance = new ApplicationSetting();

        public static ApplicationSetting GetApplicationSettingInstance()
        {
            return _instance;
        }

        public Guid SelectedLightingPac { get; set; }
        public string CurrentCulture { get; set; }
        public DeviceInfo CurrentDevice { get; set; }
    }

    public static class Constants
    {
        public const string IXTELIN_CHROMA_MODULE = "IxtelinChromaModule";
    }

    public enum PluginType
    {
        IxtelinCHROMAStudio1
    }

    public static class UtilityFunctions
    {
        public static Dictionary<string, int> pluginListDictionary = Enum.GetValues(typeof(PluginType))
            .Cast<PluginType>()
            .ToDictionary(p => p.ToString(), p => (int)p);
    }
}
