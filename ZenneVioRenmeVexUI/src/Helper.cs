/*
 * Builds the help dialog. The constructor lays out the controls, fills their captions with
 * localized strings and then shifts the layout for some cultures, while OnLoad adds system details
 * and the running assembly version. Moving the mouse over the form confines the cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenneVio.RenmeVex.UI.Resources;
using System.Reflection;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.RenmeVex.UI
{
    public partial class Helper : ZenneVio.RenmeVex.Controls.BaseForm
    {
        public Helper()
        {            
            // The controls must exist before GetResources sets their text, and the culture tweaks
            // below adjust the designer positions.
            InitializeComponent();
            GetResources();
            UpdateUIByCulture();
        }

        private void UpdateUIByCulture()
        {
            switch (ResourceCulture.strCultureName)
            {
                case "el-GR":
                    labSoftware.Left -= 14;
                    labVersion.Left -= 14;
                    labSystemInfo.Left -= 14;
                    labOS.Left -= 14;
                    labPatch.Left -= 14;
                    labCpu.Left -= 14;
                    labMem.Left -= 14;
                    break;
                case "pt-BR":
                    // AutoSize is turned off so the new size holds; the title grows by 20 pixels
                    // and labCusInfo moves down by the same amount, for example from 217 to 237,
                    // so it stays below the title.
                    labCustomer.AutoSize = false;                    
                    labCustomer.Height += 20;
                    labCustomer.Width = 290;
                    labCusInfo.Top += 20;
                    break;
                default: 
                    break;

            }   
        }
        
        private void GetResources()
        {
            ResourceCulture languageSettings = new ResourceCulture();
            // The culture is set before any string is read, so each lookup resolves in that
            // language.
            Strings.Culture = languageSettings.CI;
            labelInfo.Text = Strings.HelpInfo;
            labelHelp.Text = Strings.HelpTitle;
            labCusInfo.Text = Strings.CustomerServiceInfo;
            labCustomer.Text = Strings.CustomerService;
            labInstruction.Text = Strings.Instruction;
            labInstInfo.Text = Strings.InstructionInfo;
            labSoftware.Text = Strings.SoftwareVersion;
            labSystemInfo.Text = Strings.SystemInfo;
            toolTip1.SetToolTip(btnClose, Strings.CloseandCancel);
        }
        protected override void OnLoad(EventArgs e)
        {
            labCpu.Text = SysParas.CpuInfo;
            // labMem gets its text but stays hidden, because the designer sets it invisible.
            labMem.Text = SysParas.MemoryInfo;
            labOS.Text = SysParas.OSInfo;
            labPatch.Text = SysParas.PatchInfo;
            labVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            base.OnLoad(e);
        }

        private void Helper_MouseMove(object sender, MouseEventArgs e)
        {
            Cursor.Clip = new Rectangle(0, 0, PCCfgObject.Width, PCCfgObject.Height);
        }        
    }
}
