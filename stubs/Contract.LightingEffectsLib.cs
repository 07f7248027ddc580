// Stand-in for the host application's lighting service: it keeps its state for the whole process
// and reads the installed packs from LightPacs.xml in the running program's folder.
using Ixtelin.Synapse3.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Contract.LightingEffectsLib
{
    public class LightingEffects
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class LightingEffectsClient
    {
        static bool _chromaStudioEnabled;
        static bool _lastEffect;
        static LightingEffects _activeLightPac;

        public Task<List<LightingEffects>> LoadLightPacs()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LightPacs.xml");
            if (!File.Exists(path))
                return Task.FromResult(new List<LightingEffects>());
            using (var stream = File.OpenRead(path))
            {
                return Task.FromResult((List<LightingEffects>)new XmlSerializer(typeof(List<LightingEffects>)).Deserialize(stream));
            }
        }

        public bool GetChromaStudioSetting()
        {
            return _chromaStudioEnabled;
        }

        public Task SetEnableChromaStudio(bool value)
        {
            _chromaStudioEnabled = value;
            return Task.CompletedTask;
        }

        public Task<LightingEffects> GetActiveLightPac()
        {
            return Task.FromResult(_activeLightPac);
        }

        /// <summary>
        /// Makes the pack the active one, then tells every client of the switch.
        /// </summary>
        public void Set(LightingEffects lightPac)
        {
            _activeLightPac = lightPac;
            DeviceEventsClient.getInstance().RaiseLightPacSwitched(lightPac.Guid);
        }

        public Task SetLastEffect(bool value)
        {
            _lastEffect = value;
            return Task.CompletedTask;
        }
    }
}
