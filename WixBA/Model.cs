using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// The state of one run of the BA: the Burn engine and command it was given, the planned action and the result.
    /// </summary>
    public class Model
    {
        // Burn lays the bundle's payloads out into the folder this variable names.
        private const string LayoutDirectoryVariable = "WixBundleLayoutDirectory";

        public Model(BootstrapperApplication bootstrapper)
        {
            Bootstrapper = bootstrapper;
        }

        public BootstrapperApplication Bootstrapper { get; private set; }

        public Engine Engine
        {
            get { return Bootstrapper.Engine; }
        }

        public Command Command
        {
            get { return Bootstrapper.Command; }
        }

        public LaunchAction PlannedAction { get; set; }

        public string LayoutDirectory
        {
            // Reads and writes go straight to the engine's variable; nothing is cached here.
            get { return Engine.StringVariables[LayoutDirectoryVariable]; }
            set { Engine.StringVariables[LayoutDirectoryVariable] = value; }
        }

        // The status Engine.Quit ends the run with.
        public int Result { get; set; }
    }
}
