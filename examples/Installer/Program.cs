// Example: the host's part of the CMS installer. The Burn engine stand-in holds the bundle's packages
// in the state a machine would have them; WiX's BootstrapperApplicationFactory creates the bootstrapper
// application that App.config names, and the engine runs it until its wizard quits.
//
//   Installer.Example.exe [install|modify|uninstall|upgrade|existing|failing] [files-in-use] [restart]
//
// install    a machine without the product (the default)
// modify     the bundle is installed: Server and Console are, Client is not
// uninstall  the bundle is installed and is removed
// upgrade    version 5.1 of the product is installed
// existing   a license.dat is in the product's data folder (example-data beside the program)
// failing    the product's prerequisite list is DummyNegativeTests
// files-in-use  a process holds the product's files while it is installed
// restart    the product asks for a restart when it has been installed
using System;
using System.IO;
using System.Linq;
using Burn;
using Install.Bootstrapper;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Installer.Example
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string scenario = args.FirstOrDefault(x => !x.Contains("-") && x != "restart") ?? "install";
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            bool installed = scenario == "modify" || scenario == "uninstall";

            var product = new BundlePackage("CmsPackage") {Version = new Version(5, 2, 0, 0), CacheSize = 10485760};
            product.Features.Add(new BundleFeature("Server", installed ? FeatureState.Local : FeatureState.Absent));
            product.Features.Add(new BundleFeature("Console", installed ? FeatureState.Local : FeatureState.Absent));
            product.Features.Add(new BundleFeature("Client", FeatureState.Absent));
            product.Features.Add(new BundleFeature("Tools", installed ? FeatureState.Local : FeatureState.Absent));
            if (installed)
                product.State = PackageState.Present;
            if (scenario == "upgrade")
                product.RelatedMsiPackages.Add(new RelatedMsiPackage("{A4B3C2D1-0000-4000-8000-000000000510}", new Version(5, 1, 0, 0)));
            if (args.Contains("files-in-use"))
            {
                product.FilesInUse.Add("4242");
                product.FilesInUse.Add("GarvanexConsole.exe");
            }
            product.RequiresRestart = args.Contains("restart");

            var runtime = new BundlePackage("VcRuntime") {Version = new Version(14, 0, 0, 0), State = installed ? PackageState.Present : PackageState.Absent};

            var engine = new BurnEngine(new Version(5, 2, 0, 0), new[] {runtime, product}, installed) {ProgressStepDelay = 400};
            engine.SetVariable("WixBundleName", "CMS");
            engine.SetVariable("WixBundleManufacturer", "Garvanex");
            engine.SetVariable("LCIDS", "1033;1031;1036");
            string dataFolder = Path.Combine(folder, "example-data");
            Directory.CreateDirectory(dataFolder);
            engine.SetVariable("DATAFOLDER", dataFolder);
            engine.SetVariable("INSTALLFOLDER", Path.Combine(folder, "example-install"));

            string licenseFile = Path.Combine(dataFolder, "license.dat");
            if (scenario == "existing")
                File.WriteAllLines(licenseFile, new[] {"Type=Central", "Channels=16", "ExpirationDate=" + DateTime.Today.AddYears(1).ToString("yyyy-MM-dd")});
            else if (File.Exists(licenseFile))
                File.Delete(licenseFile);

            LaunchAction action = scenario == "uninstall" ? LaunchAction.Uninstall : scenario == "modify" ? LaunchAction.Modify : LaunchAction.Install;
            Command command = BurnEngine.CreateCommand(action, Display.Full, Restart.Prompt, null);
            var application = (DvrBootstrapperApplication)new BootstrapperApplicationFactory().Create(engine, ref command);

            if (scenario == "failing")
            {
                string dataFile = Path.Combine(dataFolder, DvrBootstrapperApplication.DataFileName);
                File.WriteAllText(dataFile, File.ReadAllText(application.ApplicationDataFile).Replace("TestListType=\"\"", "TestListType=\"Install.Tests.DummyNegativeTests, InstallTests\""));
                application.ApplicationDataFile = dataFile;
            }

            int exitCode = engine.Run(application);

            Console.WriteLine("Exit code: {0}", exitCode);
            foreach (BundlePackage package in engine.Packages)
                Console.WriteLine("{0}: {1} {2}", package.Id, package.State, string.Join(" ", package.Features.Select(x => x.Id + "=" + x.State)));
            Console.WriteLine("Restart initiated: {0}", engine.RestartInitiated);
            return exitCode;
        }
    }
}
