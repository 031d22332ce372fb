/*
 * Dialog that creates or edits one string record. It fills the name, model, cell count, impedance
 * and voltage fields from a DB.BString or from defaults, and colours each numeric field as the
 * user types. On OK it builds a MEMory:EDIT:STRing? command and hands it to Program.main.cmd.
 * Impedances are held as doubles scaled by 1000 or 1,000,000, according to the unit combo box
 * paired with each text box; voltages are scaled by 1000. ImpeTextBoxToDouble and
 * VoltTextBoxToDouble do the parsing and range checks for the validators, the colour handlers and
 * the OK button. ValueToTextBox converts the other way, and the Leave handlers use it to normalise
 * a field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace belratec.Forms
{
    public partial class StringEdit : Form
    {
        /// <summary>
        /// With bs null the dialog prepares a new string and lets the user pick its index;
        /// otherwise it shows bs and locks the index to idx.
        /// </summary>
        public StringEdit(DB.BString bs, long idx)
        {
            InitializeComponent();

            if (bs == null)
            {
                // The default name and model are chosen by comparing the UI culture's display name
                // with the Korean one; any other culture gets the English defaults.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.DisplayName == "한국어 (대한민국)")
                {
                    textBoxName.Text = "새 스트링";
                    textBoxModel.Text = "알수없음";
                }
                else
                {
                    textBoxName.Text = "New String";
                    textBoxModel.Text = "Unknown";
                }

                numericUpDownCell.Value = 20;

                // The defaults with unit index 0 scale to 4000, 6000 and 9000, so they already
                // satisfy the strictly rising order that buttonOk_Click demands.
                textBoxImRef.Text = "4";
                textBoxUp1.Text = "6";
                textBoxUp2.Text = "9";

                comboBoxImRef.SelectedIndex = 0;
                comboBoxUp1.SelectedIndex = 0;
                comboBoxUp2.SelectedIndex = 0;

                textBoxVoRef.Text = "12";
                textBoxLo.Text = "10.5";

                comboBox1.Items.Clear();
                // For a new string the index choices come from the database list, and
                // buttonOk_Click parses the chosen entry's text as the index.
                comboBox1.DataSource = DB.DBManager.StringBlankIdxList();
            }
            else
            {
                textBoxName.Text = bs.Name;
                textBoxModel.Text = bs.Model;

                numericUpDownCell.Value = bs.NumOfCell;

                // The stored impedances are already in scaled units, so ValueToTextBox picks the
                // unit combo entry and the text for each one.
                ValueToTextBox(bs.ImRef, textBoxImRef, comboBoxImRef);
                ValueToTextBox(bs.ImUp1, textBoxUp1, comboBoxUp1);
                ValueToTextBox(bs.ImUp2, textBoxUp2, comboBoxUp2);

                // The stored voltages are in thousandths, so dividing by 1000 gives the value the
                // text box expects (12000 shows as "12").
                textBoxVoRef.Text = (bs.VoltRef / 1000.0).ToString();
                textBoxLo.Text = (bs.VoltLo / 1000.0).ToString();

                comboBox1.Items.Clear();
                // On edit the only index offered is the one passed in, and the combo box is
                // disabled so it cannot change.
                comboBox1.Items.Add(idx);
                comboBox1.SelectedIndex = 0;
                comboBox1.Enabled = false;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The limit counts bytes of the Korean code page (949), not characters: 31 letters
            // or 15 Hangul syllables, two bytes each.
            Encoding korean = Encoding.GetEncoding(949);
            // The checks run in order: name and model byte length, impedance parse and range,
            // voltage parse and range, impedance order, non-blank name and model, then the index.
            // The first failure shows its message and leaves the dialog open.
            if (korean.GetByteCount(textBoxName.Text) > 31)
            {
                MessageBox.Show(Properties.Resources.StringEdit_buttonOk_Click_이름이_너무_깁니다__제한__한글15자_영문31자);

                return;
            }
            if (korean.GetByteCount(textBoxModel.Text) > 15)
            {
                MessageBox.Show(Properties.Resources.StringEdit_buttonOk_Click_모델명이_너무_깁니다__제한__한글7자_영문15자);

                return;
            }
            if (CheckImVal(textBoxImRef, comboBoxImRef) == false ||
                CheckImVal(textBoxUp1, comboBoxUp1) == false ||
                CheckImVal(textBoxUp2, comboBoxUp2) == false)
            {
                MessageBox.Show(Properties.Resources.StringEdit_buttonOk_Click_);

                return;
            }

            if (CheckVoVal(textBoxVoRef) == false ||
                CheckVoVal(textBoxLo) == false)
            {
                MessageBox.Show(Properties.Resources.StringEdit_buttonOk_Click_volt);

                return;
            }

            double imRef, imUp1, imUp2, voRef, voLo;

            ImpeTextBoxToDouble(textBoxImRef, comboBoxImRef, out imRef);
            ImpeTextBoxToDouble(textBoxUp1, comboBoxUp1, out imUp1);
            ImpeTextBoxToDouble(textBoxUp2, comboBoxUp2, out imUp2);

            // Requires imRef < imUp1 < imUp2; equal values fail too. It reuses the impedance error
            // message.
            if( imRef >= imUp1 ||
                imUp1 >= imUp2 )
            {
                MessageBox.Show(Properties.Resources.StringEdit_buttonOk_Click_);

                return;
            }

            VoltTextBoxToDouble(textBoxVoRef, out voRef);
            VoltTextBoxToDouble(textBoxLo, out voLo);

            // This blank test runs after the byte-length checks, so a name of only spaces passes
            // the length check and is caught here.
            if (textBoxName.Text.Trim().Length == 0)
            {
                MessageBox.Show(Properties.Resources.StringEdit_buttonOk_Click_이름을_입력하세요);
                return;
            }
            if (textBoxModel.Text.Trim().Length == 0)
            {
                MessageBox.Show(Properties.Resources.StringEdit_buttonOk_Click_모델명을_입력하세요);
                return;
            }

            Int32 idx;
            if (Int32.TryParse(comboBox1.Text, out idx) == false)
            {
                MessageBox.Show(Properties.Resources.StringEdit_buttonOk_Click_스트링번호_오류);
                return;
            }

            // The same StringBuilder first builds the device command and then, after Clear, the
            // confirmation text.
            StringBuilder cmd = new StringBuilder();

            cmd.Append("MEMory:EDIT:STRing? ");
            cmd.Append(idx);
            cmd.Append(",\"");
            // Name and model are trimmed and passed through Util.EncodeNonAsciiCharacters before
            // being quoted in the command.
            cmd.Append(Util.EncodeNonAsciiCharacters(textBoxName.Text.Trim()));
            cmd.Append("\",\"");
            cmd.Append(Util.EncodeNonAsciiCharacters(textBoxModel.Text.Trim()));
            cmd.Append("\",");
            cmd.Append(Convert.ToInt32(numericUpDownCell.Value));
            cmd.Append(",");
            // Convert.ToInt32 rounds the scaled doubles to the nearest integer, so the device
            // receives whole scaled units; for example, a text of 4 with unit index 0 sends 4000.
            cmd.Append(Convert.ToInt32(imRef));
            cmd.Append(",");
            cmd.Append(Convert.ToInt32(imUp1));
            cmd.Append(",");
            cmd.Append(Convert.ToInt32(imUp2));
            cmd.Append(",");
            cmd.Append(Convert.ToInt32(voRef));
            cmd.Append(",");
            cmd.Append(Convert.ToInt32(voLo));

            string cmdStr = cmd.ToString();

            cmd.Clear();

            if (System.Threading.Thread.CurrentThread.CurrentUICulture.DisplayName == "한국어 (대한민국)")
            {
                cmd.Append("아래의 정보로 스트링을 추가/편집 하시겠습니까?\r\n\r\n스트링 번호 : ");
                cmd.Append(idx);
                cmd.Append("\r\n스트링 이름 : ");
                cmd.Append(textBoxName.Text.Trim());
                cmd.Append("\r\n배터리 모델 : ");
                cmd.Append(textBoxModel.Text.Trim());
                cmd.Append("\r\n셀 갯수 : ");
                cmd.Append(Convert.ToInt32(numericUpDownCell.Value));
                cmd.Append("\r\n초기 임피던스 : ");
                // Dividing by 1,000,000 (impedance) or 1000 (voltage) converts the scaled value
                // back before RawValue formats it for display.
                cmd.Append(new RawValue(imRef / 1000000.0, RawValue.OHM_RANGE.NONE, false).ValueToStr(true, 4));
                cmd.Append("\r\n임피던스 상한1: ");
                cmd.Append(new RawValue(imUp1 / 1000000.0, RawValue.OHM_RANGE.NONE, false).ValueToStr(true, 4));
                cmd.Append("\r\n임피던스 상한2: ");
                cmd.Append(new RawValue(imUp2 / 1000000.0, RawValue.OHM_RANGE.NONE, false).ValueToStr(true, 4));
                cmd.Append("\r\n공칭 전압: ");
                cmd.Append(new RawValue(voRef / 1000.0, RawValue.VOLT_RANGE.NONE, false).ValueToStr(true, 4));
                cmd.Append("\r\n전압 하한: ");
                cmd.Append(new RawValue(voLo / 1000.0, RawValue.VOLT_RANGE.NONE, false).ValueToStr(true, 4));
            }
            else
            {
                cmd.Append("Do you want to add / edit an string with the following information\r\n\r\nString index : ");
                cmd.Append(idx);
                cmd.Append("\r\nString Name : ");
                cmd.Append(textBoxName.Text.Trim());
                cmd.Append("\r\nModel : ");
                cmd.Append(textBoxModel.Text.Trim());
                cmd.Append("\r\nNum of cell : ");
                cmd.Append(Convert.ToInt32(numericUpDownCell.Value));
                cmd.Append("\r\nRefer Impedance : ");
                cmd.Append(new RawValue(imRef / 1000000.0, RawValue.OHM_RANGE.NONE, false).ValueToStr(true, 4));
                cmd.Append("\r\nImpedance Upper1: ");
                cmd.Append(new RawValue(imUp1 / 1000000.0, RawValue.OHM_RANGE.NONE, false).ValueToStr(true, 4));
                cmd.Append("\r\nImpedance Upper2: ");
                cmd.Append(new RawValue(imUp2 / 1000000.0, RawValue.OHM_RANGE.NONE, false).ValueToStr(true, 4));
                cmd.Append("\r\nNominal Voltage: ");
                cmd.Append(new RawValue(voRef / 1000.0, RawValue.VOLT_RANGE.NONE, false).ValueToStr(true, 4));
                cmd.Append("\r\nVoltage Lower: ");
                cmd.Append(new RawValue(voLo / 1000.0, RawValue.VOLT_RANGE.NONE, false).ValueToStr(true, 4));
            }

            // Nothing is sent unless the user answers Yes. Each command ends in CR LF; the edit
            // command goes first and the string-data query second, and then the dialog closes.
            if (MessageBox.Show(cmd.ToString(), Properties.Resources.StringEdit_buttonOk_Click_확인, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Program.main.cmd.SendCommand(cmdStr + "\r\n");
                Program.main.cmd.SendCommand("MEMory:DATA:STRing?\r\n");

                Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void StringEdit_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills both upper limits from the reference impedance at 1.5 and 2.0 times. For example,
        /// "4" with unit index 0 is 4000, giving 6000 ("6") and 8000 ("8").
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (CheckImVal(textBoxImRef, comboBoxImRef) == false)
            {
                MessageBox.Show(Properties.Resources.StringEdit_button1_Click_초기_임피던스_값이_잘못되었습니다_);

                return;
            }

            double imRef;
            if (ImpeTextBoxToDouble(textBoxImRef, comboBoxImRef, out imRef) == true)
            {
                double up1, up2;

                // The results are not range-checked, so an upper limit computed here can exceed
                // the 300,000,000 accepted by ImpeTextBoxToDouble; the colour handlers then mark
                // it red.
                up1 = imRef * 1.5;
                up2 = imRef * 2.0;

                // The reference value is written back too, which normalises its unit and digit
                // count the same way as the limits.
                ValueToTextBox(imRef, textBoxImRef, comboBoxImRef);
                ValueToTextBox(up1, textBoxUp1, comboBoxUp1);
                ValueToTextBox(up2, textBoxUp2, comboBoxUp2);
            }
        }

        /// <summary>
        /// Values above 300,000 are shown divided by 1,000,000 with unit index 1; the rest are
        /// divided by 1000 with unit index 0. For example, 450000 becomes "0.45" with index 1, and
        /// 123456 becomes "123.456", which is then cut to "123.4". Each assignment raises the text
        /// or selection handlers, which recolour the field.
        /// </summary>
        private static void ValueToTextBox(double val, TextBox tb, ComboBox cb)
        {
            if (val > 300000.0)
            {
                tb.Text = (val / 1000000.0).ToString();
                cb.SelectedIndex = 1;
            }
            else
            {
                tb.Text = (val / 1000.0).ToString();
                cb.SelectedIndex = 0;
            }
            FixDigitLength(tb, 4);
        }

        /// <summary>
        /// Shortens the text to digit characters, or to digit + 1 when it contains a decimal
        /// separator, so the separator does not count as a digit. It cuts rather than rounds.
        /// </summary>
        private static void FixDigitLength(TextBox t, int digit)
        {
            if (t.Text.Contains(",") || t.Text.Contains("."))
            {
                if (t.Text.Length > (digit + 1))
                {
                    t.Text = t.Text.Substring(0, digit + 1);
                }
            }
            else
            {
                if (t.Text.Length > digit)
                {
                    t.Text = t.Text.Substring(0, digit);
                }
            }
            if (t.Text[t.Text.Length - 1] == '.')
            {
                t.Text.Remove(t.Text.Length - 1);
            }
            if (t.Text[t.Text.Length - 1] == ',')
            {
                t.Text.Remove(t.Text.Length - 1);
            }

        }

        /// <summary>
        /// Same as button1_Click but with factors 1.3 and 1.5; for example, 4000 gives limits of
        /// 5200 ("5.2") and 6000 ("6").
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (CheckImVal(textBoxImRef, comboBoxImRef) == false)
            {
                MessageBox.Show(Properties.Resources.StringEdit_button1_Click_초기_임피던스_값이_잘못되었습니다_);

                return;
            }

            double imRef;
            if (ImpeTextBoxToDouble(textBoxImRef, comboBoxImRef, out imRef) == true)
            {
                double up1, up2;

                up1 = imRef * 1.3;
                up2 = imRef * 1.5;

                ValueToTextBox(imRef, textBoxImRef, comboBoxImRef);
                ValueToTextBox(up1, textBoxUp1, comboBoxUp1);
                ValueToTextBox(up2, textBoxUp2, comboBoxUp2);
            }
        }

        private void textBoxIm_TextChanged(object sender, EventArgs e)
        {
            TextBox t = sender as TextBox;
            // The combo box is picked by matching the sender against the three impedance text
            // boxes; comboBoxImRef is the fallback.
            ComboBox c = comboBoxImRef;

            if (t == textBoxImRef)
            {
                c = comboBoxImRef;
            }
            else if (t == textBoxUp1)
            {
                c = comboBoxUp1;
            }
            else if (t == textBoxUp2)
            {
                c = comboBoxUp2;
            }

            if (CheckImVal(t, c) == true)
            {
                // A valid field gets a green tint and an invalid one a red tint, from
                // DrawUtil.Blend with white at 85.
                t.BackColor = DrawUtil.Blend(Color.Green, Color.White, 85);
            }
            else
            {
                t.BackColor = DrawUtil.Blend(Color.Red, Color.White, 85);
            }
        }

        /// <summary>
        /// Only the success flag is used; the converted value is discarded.
        /// </summary>
        static private bool CheckImVal(TextBox tb, ComboBox cb)
        {
            double tmp;

            if (ImpeTextBoxToDouble(tb, cb, out tmp) == true)
            {
                return true;
            }

            return false;
        }

        static private bool CheckVoVal(TextBox tb)
        {
            double tmp;

            if (VoltTextBoxToDouble(tb, out tmp) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scales the text by 1000 and accepts results from 1 up to but not including 400,000, so
        /// text from "0.001" to below "400". Text that does not parse returns false with d left at
        /// 0.
        /// </summary>
        static private bool VoltTextBoxToDouble(TextBox tb, out double d)
        {
            if (double.TryParse(tb.Text, out d) == true)
            {
                d = d * 1000.0;

                if (d < 400000.0 && d >= 1.0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unit index 1 scales by 1,000,000 and any other index scales by 1000. The scaled value
        /// must be at least 1 and below 300,000,000. So with index 0 the text must be at least
        /// "0.001", and with index 1 it must stay below "300".
        /// </summary>
        static private bool ImpeTextBoxToDouble(TextBox tb, ComboBox cb, out double d)
        {
            if (double.TryParse(tb.Text, out d) == true)
            {
                if (cb.SelectedIndex == 1)
                {
                    d = d * 1000000.0;
                }
                else
                {
                    d = d * 1000.0;
                }

                if (d < 300000000.0 && d >= 1.0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Voltage boxes have no unit selector, so only the sender's own text is checked.
        /// </summary>
        private void textBoxVo_TextChanged(object sender, EventArgs e)
        {
            TextBox t = sender as TextBox;

            if (CheckVoVal(t) == true)
            {
                t.BackColor = DrawUtil.Blend(Color.Green, Color.White, 85);
            }
            else
            {
                t.BackColor = DrawUtil.Blend(Color.Red, Color.White, 85);
            }
        }

        /// <summary>
        /// Changing a unit rescales the same text, so the paired text box is revalidated; for
        /// example, "500" is 500,000 with index 0 but 500,000,000 (red) with index 1.
        /// </summary>
        private void comboBoxIm_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox c = sender as ComboBox;
            TextBox t = textBoxImRef;

            if (c == comboBoxImRef)
            {
                t = textBoxImRef;
            }
            else if (c == comboBoxUp1)
            {
                t = textBoxUp1;
            }
            else if (c == comboBoxUp2)
            {
                t = textBoxUp2;
            }

            if (CheckImVal(t, c) == true)
            {
                t.BackColor = DrawUtil.Blend(Color.Green, Color.White, 85);
            }
            else
            {
                t.BackColor = DrawUtil.Blend(Color.Red, Color.White, 85);
            }
        }

        /// <summary>
        /// After a valid edit the text is rewritten through ValueToTextBox, which may switch the
        /// unit. For example, "450" with index 0 (450,000) becomes "0.45" with index 1. Invalid
        /// text is left as typed.
        /// </summary>
        private void textBoxIm_Leave(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            ComboBox cb = comboBoxImRef;

            if (tb == textBoxImRef)
            {
                cb = comboBoxImRef;
            }
            else if (tb == textBoxUp1)
            {
                cb = comboBoxUp1;
            }
            else if (tb == textBoxUp2)
            {
                cb = comboBoxUp2;
            }

            if (CheckImVal(tb, cb) == true)
            {
                double t;

                ImpeTextBoxToDouble(tb, cb, out t);

                ValueToTextBox(t, tb, cb);
            }
        }

        /// <summary>
        /// Leaving a unit combo box normalises its paired text box in the same way as
        /// textBoxIm_Leave.
        /// </summary>
        private void comboBoxIm_Leave(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            TextBox tb = textBoxImRef;

            if (cb == comboBoxImRef)
            {
                tb = textBoxImRef;
            }
            else if (cb == comboBoxUp1)
            {
                tb = textBoxUp1;
            }
            else if (cb == comboBoxUp2)
            {
                tb = textBoxUp2;
            }

            if (CheckImVal(tb, cb) == true)
            {
                double t;
                ImpeTextBoxToDouble(tb, cb, out t);
                ValueToTextBox(t, tb, cb);
            }
        }
    }
}
