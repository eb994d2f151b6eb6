/*
 * Drives the custom text boxes through small subclasses that call their protected OnKeyPress,
 * OnKeyDown and OnLeave handlers directly, so input rules, display formatting and events are
 * tested without a user typing. Each test checks that what is displayed, read through Lines, can
 * differ from the raw Text.
 */
using System;
using System.Windows.Forms;
using User_Control;
using Xunit;

namespace Tests
{
    public class UserControlTests
    {
        class NumberBox : TextBoxNumber
        {
            public string Shown { get { return string.Join("", Lines); } }
            /// <summary>
            /// Returns Handled, so true means the box rejected the character.
            /// </summary>
            public bool Press(char c) { var e = new KeyPressEventArgs(c); OnKeyPress(e); return e.Handled; }
        }

        class EnterBox : TextBoxEnter
        {
            public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
        }

        class PonBox : TextBoxPonNumber
        {
            public string Shown { get { return string.Join("", Lines); } }
            public void Leave() { OnLeave(EventArgs.Empty); }
        }

        [Fact]
        public void EnterRaisesEnterDownOnlyForEnter()
        {
            var box = new EnterBox();
            Keys got = Keys.None;
            box.TextBoxEnter_EnterDown += (s, e) => got = e.KeyCode;
            box.Key(Keys.A);
            Assert.Equal(Keys.None, got);
            box.Key(Keys.Enter);
            Assert.Equal(Keys.Enter, got);
        }

        [Fact]
        public void NumberTakesDigitsAndShowsCommas()
        {
            var box = new NumberBox();
            // Digits and backspace pass through, while letters and the decimal point are refused.
            Assert.False(box.Press('7'));
            Assert.False(box.Press('\b'));
            Assert.True(box.Press('a'));
            Assert.True(box.Press('.'));

            // Setting 1234567 displays 1,234,567 while Text still returns the bare digits.
            box.Text = "1234567";
            Assert.Equal("1,234,567", box.Shown);
            Assert.Equal("1234567", box.Text);

            // Setting BOnlyNumber turns off the thousands separators.
            box.BOnlyNumber = true;
            Assert.Equal("1234567", box.Shown);
        }

        [Fact]
        public void PonNumberGroupsOnLeave()
        {
            var box = new PonBox();
            box.Text = "0212345678";
            // The dashes appear only once focus leaves, so 0212345678 then shows as 02-1234-5678.
            box.Leave();
            Assert.Equal("02-1234-5678", box.Shown);
            Assert.Equal("0212345678", box.Text);
        }

        [Fact]
        public void ReadOnlyRichTextBoxGivesFocusBack()
        {
            using (var form = new Form())
            {
                var text = new TextBox();
                var ro = new ReadOnlyRichTextBox();
                form.Controls.Add(text);
                form.Controls.Add(ro);
                // The form must be shown for Focus calls to take effect.
                form.Show();
                text.Focus();
                // Focusing the read-only box is expected to hand focus straight back to the text
                // box.
                ro.Focus();
                Assert.False(ro.Focused);
                Assert.True(text.Focused);
            }
        }

        [Fact]
        public void ReadOnlyRichTextBoxShowsItsFont()
        {
            using (var ro = new ReadOnlyRichTextBox())
            {
                ro.Text = "abc";
                ro.SelectAll();
                // The selection starts at size 10 and follows a later change of Font to 14.
                Assert.Equal(10, ro.SelectionFont.Size);
                ro.Font = new System.Drawing.Font(ro.Font.FontFamily, 14);
                ro.SelectAll();
                Assert.Equal(14, ro.SelectionFont.Size);
            }
        }
    }
}
