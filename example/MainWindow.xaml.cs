/*
 * Window code-behind that loads its XAML layout and, on each lighting mode change, replaces the
 * ModeText text to say whether advanced lighting is on.
 */
using Ixtelin.Synapse3.AdvancedLightingEffects;
using System.Windows;

namespace Example
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Lighting_EffectModeChanged(object sender, EffectModeEventArgs e)
        {
            ModeText.Text = e.IsAdvanceMode ? "Advanced lighting is on" : "Advanced lighting is off";
        }
    }
}
