/*
 * Entry point of the Windows Forms application. It stops if another process with the same name is
 * running, then enables visual styles and reads the default connection setting from the config
 * file beside the executable into GlobalVariables. It then creates a Packages folder there if
 * there is none and runs the MDI parent form. A failure in the configuration step shows its
 * message and startup continues.
 */
#region Namespaces
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Configuration;
#endregion

namespace Insight.PresentationLayer
{
    static class LaunchApp
    {
        private static string appGuid = new Guid().ToString();

        [STAThread]
        static void Main()
        {
            // The returned list includes this process, so a count above one means another copy is
            // running.
            Process[] curProcess = System.Diagnostics.Process.GetProcessesByName("Insight.PresentationLayer");
            if (curProcess.Length > 1)
            {
                // The box offers only OK, so after the user confirms it Main returns before any
                // form is created.
                if (MessageBox.Show("An instance of Insight Management Studio is already running.",
                                        Properties.Resources.InsightMessageCaption,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                    return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            #region Read Configuration file
            // If the DefaultConnection key is absent, the indexer yields null and reading Value
            // throws. The catch then shows the message, the Packages step is skipped, and the form
            // still starts with the initial InsightConnString.
            try
            {
                ///read Insight connection
                string excelFilePath = string.Empty;
                excelFilePath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                excelFilePath += "\\" + "Insight.PresentationLayer.exe" + ".config";

                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = excelFilePath;
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

                string insightConnString;
                if (config != null)
                {
                    insightConnString = config.AppSettings.Settings[Insight.PresentationLayer.Common.GlobalVariables.DefaultConnection].Value;
                    if (insightConnString != string.Empty)
                    {
                        if (config != null)
                            Insight.PresentationLayer.Common.GlobalVariables.InsightConnString = insightConnString;
                    }
                }
                #region Packages Folder
                string targetFolder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                targetFolder += "\\" + "Packages";
                if (!Directory.Exists(targetFolder))
                {
                    Directory.CreateDirectory(targetFolder);
                }
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            #endregion

            Application.Run(new frmMDIParent());
        }   
    } 
}
