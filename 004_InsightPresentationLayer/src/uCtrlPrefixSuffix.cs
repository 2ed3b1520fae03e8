/*
 * A prefix or suffix string is entered, validated, and handed to the parent frmPrefixSuffixAll,
 * which also gets a prefix-or-suffix flag and a count to increment; the hosting form is then
 * closed. Prefix and suffix use different checks: a prefix may not start with a digit, a suffix
 * may. Pressing Enter in the text box always runs the prefix path. The parent must be a
 * frmPrefixSuffixAll, or the casts throw InvalidCastException.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Insight.PresentationLayer
{
    public partial class uCtrlPrefixSuffix : UserControl
    {
        bool isPrefixSuffix;

        string sPrefixSuffixAll = string.Empty;

        public uCtrlPrefixSuffix()
        {
            InitializeComponent();
            txtPrefixSuffix.AcceptsReturn = true;
        }

        public bool IsPrefixSuffix
        {
            get { return isPrefixSuffix; }
            set { isPrefixSuffix = value; }
        }

        public string SPrefixSuffixAll
        {
            get { return sPrefixSuffixAll; }
            set { sPrefixSuffixAll = value; }
        }

        private void btnPrefixAll_Click(object sender, EventArgs e)
        {
            // Input is trimmed before checking, and an empty or all-space entry passes validation,
            // so an empty prefix is still sent to the parent.
            if (IsValidInput(txtPrefixSuffix.Text.Trim()))
            {
                // Every value is written to the parent before the close below, so the form can
                // read them after this control's form closes.
                SPrefixSuffixAll = txtPrefixSuffix.Text.Trim();
                ((frmPrefixSuffixAll)Parent).SPrefixSuffixAll = SPrefixSuffixAll;
                ((frmPrefixSuffixAll)Parent).IsPrefix = true;
                ((frmPrefixSuffixAll)Parent).IsPrefixSuffix = true;
                ((frmPrefixSuffixAll)Parent).PrefixCount = ((frmPrefixSuffixAll)Parent).PrefixCount + 1;
                ParentForm.Close();
            }
            else
                MessageBox.Show("Prefix is not allowed with special characters And it shouldn't start with numeric!", "Message");
        }

        private void btnSuffixAll_Click(object sender, EventArgs e)
        {
            // Unlike the prefix check, a leading digit is allowed here: "1ab" passes this test but
            // fails IsValidInput.
            if (IsValidInputForSpecailCharacter(txtPrefixSuffix.Text.Trim()))
            {
                SPrefixSuffixAll = txtPrefixSuffix.Text.Trim();
                ((frmPrefixSuffixAll)Parent).SPrefixSuffixAll = SPrefixSuffixAll;
                ((frmPrefixSuffixAll)Parent).IsPrefix = false;
                ((frmPrefixSuffixAll)Parent).IsPrefixSuffix = true;
                ((frmPrefixSuffixAll)Parent).SuffixCount = ((frmPrefixSuffixAll)Parent).SuffixCount + 1;
                ParentForm.Close();
            }
            else
                MessageBox.Show("Suffix is not allowed with special characters!", "Message");
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtPrefixSuffix.Text = string.Empty;
        }

        private void txtPrefixSuffix_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only carriage return is handled, and it maps to Prefix All, never Suffix All.
            if (e.KeyChar == '\r')
                btnPrefixAll.PerformClick();
        }

        bool IsValidInputForSpecailCharacter(string strToCheck)
        {
            bool IsValidInput = true;

            if (!string.IsNullOrEmpty(strToCheck))
            {
                // Inside a character class \b means backspace, not a word boundary, so the allowed
                // characters are letters, digits, underscore and backspace; "a-b" fails because of
                // the hyphen.
                Regex Test = new Regex(@"^[a-zA-Z_\b\d]+[a-zA-Z_\b\d]*$");
                IsValidInput = Test.IsMatch(strToCheck);
            }

            return IsValidInput;
        }

        public static bool IsValidInput(string strToCheck)
        {
            bool IsValidInput = true;

            // Null or empty input skips the regex and returns true.
            if (!string.IsNullOrEmpty(strToCheck))
            {
                // The first character must be a letter, underscore or backspace: "_a1" matches,
                // "1a" does not.
                Regex Test = new Regex(@"^[a-zA-Z_\b]+[a-zA-Z_\b\d]*$");
                IsValidInput = Test.IsMatch(strToCheck);
            }

            return IsValidInput;
        }
    }
}
