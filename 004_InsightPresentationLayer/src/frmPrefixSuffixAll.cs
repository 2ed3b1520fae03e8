using System.Windows.Forms;

namespace Insight.PresentationLayer
{
    /// <summary>
    /// Hosts uCtrlPrefixSuffix, which writes its result into these properties and closes the form.
    /// </summary>
    public partial class frmPrefixSuffixAll : Form
    {
        public frmPrefixSuffixAll()
        {
            InitializeComponent();
        }

        public string SPrefixSuffixAll { get; set; }
        /// <summary>
        /// True for Prefix All, false for Suffix All.
        /// </summary>
        public bool IsPrefix { get; set; }
        /// <summary>
        /// True once either button applied the text; false when the form was closed without one.
        /// </summary>
        public bool IsPrefixSuffix { get; set; }
        public int PrefixCount { get; set; }
        public int SuffixCount { get; set; }
    }
}
