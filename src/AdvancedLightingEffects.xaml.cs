/*
 * Lets the user turn advanced lighting mode on and off and choose a light pac, keeping the
 * service, the shared application settings and the other subscribers in step. On load it fetches
 * the pacs and the saved mode, selects the active pac and subscribes to pushed pac switches. The
 * toggle, load and push paths all end in OnEffectModeChanged, which raises EffectModeChanged and
 * enables the pac combo and chroma button only in advanced mode. The _isCallFromSignalR flag stops
 * selections set in code from being sent back to the service through
 * LightPacsCmb_SelectionChanged.
 */
using Contract.Common;
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.DynamicTabMenuControl;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Ixtelin.Synapse3.AdvancedLightingEffects
{
    /// <summary>
    /// AdvancedLightingEffects
    /// </summary>
    public partial class AdvancedLightingEffects : UserControl
    {
        public event EventHandler<EffectModeEventArgs> EffectModeChanged;
        /// <summary>
        /// Set in the Loaded handler and used in Unloaded to detach the pac-switch handler; it
        /// stays null if loading returned early.
        /// </summary>
        DeviceEventsClient _client;
        /// <summary>
        /// True only while code sets LightPacsCmb.SelectedIndex, so the selection handler skips
        /// persisting that change.
        /// </summary>
        bool _isCallFromSignalR = false;
        public AdvancedLightingEffects()
        {
            InitializeComponent();
            this.Loaded += AdvancedLightingEffects_Loaded;
            this.Unloaded += AdvancedLightingEffects_Unloaded;
         
        }

        private void AdvancedLightingEffects_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_client != null)
            {
                _client.OnLightPacSwitched -= this._client_OnLightPacSwitched;
            }
        }

        /// <summary>
        /// Reloads the pac list to find the pushed Guid; if the Guid is not in the list, FindIndex
        /// gives -1, which clears the combo selection.
        /// </summary>
        private async void _client_OnLightPacSwitched(Guid pac)
        {
            var lightPacs = await new LightingEffectsClient().LoadLightPacs();
            if (lightPacs.Any())
            {
                int index = lightPacs.FindIndex(x => x.Guid.Equals(pac));
                // All control updates are marshalled to the application dispatcher, and awaiting
                // the operation waits until they have run.
                await Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                    _isCallFromSignalR = true;
                    // The cache is set before the index, so the selection handler would see the
                    // same Guid even without the flag.
                    ApplicationSetting.GetApplicationSettingInstance().SelectedLightingPac = pac;
                    LightPacsCmb.SelectedIndex = index;
                    btnEffectModeToggle.IsChecked = true;
                    // A pushed switch always forces advanced mode on and tells subscribers, but it
                    // does not call SetEnableChromaStudio.
                    OnEffectModeChanged(new EffectModeEventArgs() { IsAdvanceMode = true });
                    _isCallFromSignalR = false;
                }));
               
            }

        }
            

        private async void AdvancedLightingEffects_Loaded(object sender, RoutedEventArgs e)
        {
            var lightingClient = new LightingEffectsClient();
            List<LightingEffects> lightpacs = await lightingClient.LoadLightPacs();
            // The setting call is run on the thread pool so the UI thread is not blocked, and its
            // result becomes the toggle's starting state.
            btnEffectModeToggle.IsChecked = await Task.Run(() => lightingClient.GetChromaStudioSetting());
            if (lightpacs == null || lightpacs.Count == 0)
            {
                LightPacsCmb.Visibility = Visibility.Collapsed;
                btnChroma.Margin = new Thickness(0);
                // With no pacs, advanced mode is switched off and saved. The early return skips
                // the pushed-switch subscription and the event raised further down.
                if(btnEffectModeToggle.IsChecked.Value)
                    await this.OnOffAdvancedLighting(false);
                return;
            }
            else
            {
                btnChroma.Margin = new Thickness(20, 0, 0, 0);
            }
            LightPacsCmb.ItemsSource = lightpacs;
            LightPacsCmb.Visibility = lightpacs.Any() ? Visibility.Visible : Visibility.Collapsed;
            var activeLightPac = await lightingClient.GetActiveLightPac();
            if (lightpacs.Any() && activeLightPac != null)
            {
                // As in the push handler, -1 from an unknown active pac leaves nothing selected;
                // the flag keeps this load-time selection from being written back.
                int index = lightpacs.FindIndex(x => x.Guid.Equals(activeLightPac.Guid));
                _isCallFromSignalR = true;
                LightPacsCmb.SelectedIndex = index;
                _isCallFromSignalR = false;
            }
            OnEffectModeChanged(new EffectModeEventArgs() { IsAdvanceMode = btnEffectModeToggle.IsChecked.Value});

            // The subscription is added on every Load and removed on every Unload, so reloading
            // the control does not stack handlers.
            _client = DeviceEventsClient.getInstance();
            _client.OnLightPacSwitched += this._client_OnLightPacSwitched;

            if (e != null)
                e.Handled = true;
        }

        
        private void HelpBtn_Click(object sender, RoutedEventArgs e)
        {
        }


        private async void btnEffectModeToggle_Click(object sender, RoutedEventArgs e)
        {
            bool isChecked = (sender as ToggleButton).IsChecked.Value;
            await OnOffAdvancedLighting(isChecked);
        }

        /// <summary>
        /// Order matters: the toggle is set to value, the mode is stored, the panel is told, then
        /// the last effect is saved from the toggle state.
        /// </summary>
        async Task OnOffAdvancedLighting(bool value)
        {
            this.btnEffectModeToggle.IsChecked = value;
            var client = new LightingEffectsClient();
            await client.SetEnableChromaStudio(value);
            OnEffectModeChanged(new EffectModeEventArgs() { IsAdvanceMode = value });
            // The toggle was just set to value, so this normally saves value; ?? false turns an
            // indeterminate null state into false.
            await client.SetLastEffect(this.btnEffectModeToggle.IsChecked ?? false);
        }

        private Device GetClientDeviceContract(DeviceInfo Opened_From)
        {
            Device DeviceToInitPlugin = new Device();
            DeviceToInitPlugin.Product_ID = Opened_From.Product_ID;
            DeviceToInitPlugin.Type = Opened_From.Type;
            DeviceToInitPlugin.Name = Opened_From.Name;
            DeviceToInitPlugin.Vendor_ID = Opened_From.Vendor_ID;
            DeviceToInitPlugin.Handle = Opened_From.Handle;

            return DeviceToInitPlugin;
        }

        protected virtual void OnEffectModeChanged(EffectModeEventArgs e)
        {
            EventHandler<EffectModeEventArgs> handler = EffectModeChanged;
            if (handler != null)
            {
                handler(this, e);
            }
            // Subscribers are notified first, then the combo and chroma button are enabled or
            // disabled together to match the mode.
            LightPacsCmb.IsEnabled = this.btnChroma.IsEnabled = e.IsAdvanceMode;
        }
       
       

        private void btnChroma_Click(object sender, RoutedEventArgs e)
        {
            // Requires the host window to contain an element named MainTabMenu with a TabMenuVM
            // DataContext; otherwise the casts throw.
            var mainTabMenu = (TabMenu)Window.GetWindow(this).FindName("MainTabMenu");
            TabMenuVM vm = (TabMenuVM)mainTabMenu.DataContext;
            vm.CurentPlugin = new PluginModel()
            {
                Name = Application.Current.TryFindResource(Constants.IXTELIN_CHROMA_MODULE).ToString().ToUpper(),
                PluginCode = Constants.IXTELIN_CHROMA_MODULE,
                Type = UtilityFunctions.pluginListDictionary
                .Where(p => p.Value == (int)PluginType.IxtelinCHROMAStudio1)
                .Select(p => p.Key)
                .FirstOrDefault(),
            };

        }


        private void SetLanguageDictionary()
        {
            try
            {
                string CurrentLanguage = ApplicationSetting.GetApplicationSettingInstance().CurrentCulture;

                if (!string.IsNullOrEmpty(CurrentLanguage))
                {
                    // Builds a pack URI from the culture name, for example "en-US" gives a path
                    // ending in StringResources.en-US.xaml; an empty culture adds nothing.
                    string SourceStrings = "pack://application:,,,/Ixtelin.Synapse3.CommonResources;component/Strings/StringResources." + CurrentLanguage + ".xaml";

                    ResourceDictionary r = new ResourceDictionary();
                    r.Source = new Uri(SourceStrings, UriKind.Absolute);
                    this.Resources.MergedDictionaries.Add(r);
                }
            }
            catch (Exception ex)
            {
                // A bad URI or a missing dictionary is logged together with the current device
                // name instead of being thrown.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }

        }

        private void LightPacsCmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections set in code are already known to the service, so they are marked handled
            // and not persisted.
            if (_isCallFromSignalR)
            {
                e.Handled = true;
                return;
            }
            var selectedLightPac = (sender as ComboBox).SelectedItem as LightingEffects;
            if (selectedLightPac != null)
            {
                var selectedCache = ApplicationSetting.GetApplicationSettingInstance().SelectedLightingPac;
                // The service is called only when the pick differs from the cached Guid, so
                // choosing the same pac again does nothing.
                if (!selectedLightPac.Guid.Equals(selectedCache))
                {
                    ApplicationSetting.GetApplicationSettingInstance().SelectedLightingPac = selectedLightPac.Guid;
                    new LightingEffectsClient().Set(selectedLightPac);
                }
            }
            e.Handled = true;

        }

        private void helpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = this.HelpBtn;
            HelpBtnTooltip.Placement = PlacementMode.Left;
        }

        private void helpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = false;
        }

        /// <summary>
        /// Releasing the mouse on the button opens the tooltip in the same position as hovering
        /// does.
        /// </summary>
        private void helpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = this.HelpBtn;
            HelpBtnTooltip.Placement = PlacementMode.Left;
        }
    }


    /// <summary>
    /// Carries the new mode to EffectModeChanged subscribers; true means advanced lighting is on.
    /// </summary>
    public class EffectModeEventArgs
    {
        public bool IsAdvanceMode { get; set; }
    }

}
