/*
 * Lists the five ThemeKind values in a fixed drop-down and preselects the chart's current
 * _themeKind. OK writes the choice back to the chart, calls Reset on it so its settings follow the
 * new theme, and closes the dialog with OK.
 */
using System;
using System.Windows.Forms;

namespace Hippo.Controls.Form
{
    /// <summary>
    /// hHippoChart의 테마를 고른다. OK resets the chart's settings in the chosen theme.
    /// </summary>
    public class InitForm : System.Windows.Forms.Form
    {
        private hHippoChart m_chart;
        private ComboBox cboTheme = new ComboBox();

        public InitForm(hHippoChart chart)
        {
            m_chart = chart;
            Text = "테마 선택";
            ClientSize = new System.Drawing.Size(240, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;

            cboTheme.DropDownStyle = ComboBoxStyle.DropDownList;
            cboTheme.SetBounds(10, 10, 220, 21);
            // The items are boxed ThemeKind values, so setting SelectedItem finds a match by value
            // equality.
            cboTheme.Items.AddRange(new object[] { ThemeKind.Default, ThemeKind.Purity, ThemeKind.Window, ThemeKind.Tree, ThemeKind.Custom });
            cboTheme.SelectedItem = chart._themeKind;

            Button btnOk = new Button();
            btnOk.Text = "확인";
            btnOk.SetBounds(155, 45, 75, 25);
            // The button's DialogResult closes the modal form only after the Click handler has
            // run, so the theme is applied before ShowDialog returns.
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += new EventHandler(btnOk_Click);

            Controls.AddRange(new Control[] { cboTheme, btnOk });
            // Enter acts like clicking OK, so it also writes the theme back and calls Reset.
            AcceptButton = btnOk;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Reset follows the assignment, because it reads the chosen theme.
            m_chart._themeKind = (ThemeKind)cboTheme.SelectedItem;
            m_chart.Reset();
        }
    }
}
