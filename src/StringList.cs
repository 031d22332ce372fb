using System;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using belratec.DB;
using ClosedXML.Excel;
using System.IO;

namespace belratec
{
    /// <summary>
    /// 스트링 목록 화면
    /// </summary>
    public partial class StringList : DockContent
    {
        /// <summary>
        /// 전체 업로드 백그라운드 스레드
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// 생성자
        /// </summary>
        public StringList()
        {
            // InitializeComponent creates dataGridView1, so the grid can only be configured after
            // it has run.
            InitializeComponent();
            // With multi-select off, SelectedRows holds at most one row, which every handler below
            // reads as SelectedRows[0].
            dataGridView1.MultiSelect = false;
        }

        /// <summary>
        /// 스트링 목록 전송 요청
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // It only sends the request, and the grid is not touched here.
            Program.main.cmd.SendCommand("MEMory:DATA:STRing?\r\n");
        }

        /// <summary>
        /// 스트링 샘플 데이터 추가 
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Hands a fixed literal to DBManager.SyncBString: a "STRLIST" tag followed by two
            // groups of nine values. How the fields are split and stored is decided inside
            // SyncBString.
            DBManager.SyncBString(@"""STRLIST"",""STR001"",""Demo 스트링 001"",""RP-100"",200,6000,7500,9000,12000,10000,""STR002"",""Demo 스트링 002"",""RP-100"",200,6000,7500,9000,12000,10000");
        }

        /// <summary>
        /// 스트링 목록을 화면에 뿌리기
        /// </summary>
        public void DataGridRefresh()
        {
            // Invoke runs the body on the UI thread and blocks the caller until it finishes, so
            // this method can also be called from a worker thread.
            this.Invoke(new MethodInvoker(delegate ()
            {
                // The context is disposed when the block ends, but the BindingList still holds the
                // loaded BString objects for the grid. Nothing here saves grid changes back to the
                // database.
                using (RecEntities entities = new RecEntities())
                {
                    // Load() fills the context's Local cache with only the rows whose DevSerialNum
                    // equals the current device serial, queried in StringIdx order. Local
                    // therefore holds only that device's strings.
                    entities.BString.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum).OrderBy(x => x.StringIdx).Load();
                    BindingList<BString> viewList = entities.BString.Local.ToBindingList();
                    // Assigning a new data source makes the grid generate its columns again from
                    // BString's properties, so InitializeDataGrid has to run after this line.
                    dataGridView1.DataSource = viewList;
                }

                // 기타 조작
                InitializeDataGrid();

                // 화면 다시 그림 (이거 없으면 버튼 관련 화면이 안그려지는 경우가 있음)
                dataGridView1.Refresh();

                // 오프라인 상태에서는 비활성화처리
                if (Program.main.cmd.IsOnline == false)
                {
                    // Only the buttons that send device commands or open the add/edit dialog are
                    // disabled. Round list (toolStripButton3) and export (toolStripButton4) stay
                    // usable offline.
                    toolStripButtonRefresh.Enabled = false;
                    toolStripButtonAdd.Enabled = false;
                    toolStripButtonEdit.Enabled = false;
                    toolStripButton7.Enabled = false;
                    toolStripButton1.Enabled = false;
                }
            }));
        }

        /// <summary>
        /// 그리드뷰 초기화
        /// </summary>
        private void InitializeDataGrid()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            // A new style with 9 pt Consolas is built on every refresh and replaces the rows'
            // default style.
            dataGridViewCellStyle.Font = new Font("Consolas", 9, FontStyle.Regular, GraphicsUnit.Point, 0);

            dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.ReadOnly = true;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Columns are generated from property names, so any lookup by name below may find
            // nothing; every access is guarded by a null check.
            dataGridView1.AutoGenerateColumns = true;

            var culture = System.Globalization.CultureInfo.CurrentCulture;

            var column = dataGridView1.Columns["Time"];
            if (column != null)
            {
                column.Name = "Time";
                column.HeaderText = "Time";
                column.DataPropertyName = "Time";
                // The date part follows the current culture and the time is always 24-hour. For
                // example, with an en-US short pattern of M/d/yyyy the format becomes "M/d/yyyy
                // HH:mm:ss".
                column.DefaultCellStyle.Format = (culture.DateTimeFormat.ShortDatePattern + " HH:mm:ss");
            }

            // The numeric columns are right-aligned so that their formatted values line up.
            if (dataGridView1.Columns["NumOfCell"] != null) dataGridView1.Columns["NumOfCell"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (dataGridView1.Columns["ImRef"] != null) dataGridView1.Columns["ImRef"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (dataGridView1.Columns["ImUp1"] != null) dataGridView1.Columns["ImUp1"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (dataGridView1.Columns["ImUp2"] != null) dataGridView1.Columns["ImUp2"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (dataGridView1.Columns["VoltRef"] != null) dataGridView1.Columns["VoltRef"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (dataGridView1.Columns["VoltLo"] != null) dataGridView1.Columns["VoltLo"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // Every row shares the same serial because of the filter in DataGridRefresh, so the
            // column is hidden.
            if (dataGridView1.Columns["DevSerialNum"] != null) dataGridView1.Columns["DevSerialNum"].Visible = false;
            // Header texts come from localized resources instead of the property names.
            if (dataGridView1.Columns["StringIdx"] != null) dataGridView1.Columns["StringIdx"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_번호;
            if (dataGridView1.Columns["Name"] != null) dataGridView1.Columns["Name"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_이름;
            if (dataGridView1.Columns["Model"] != null) dataGridView1.Columns["Model"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_모델;
            if (dataGridView1.Columns["NumOfCell"] != null) dataGridView1.Columns["NumOfCell"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_셀_갯수;
            if (dataGridView1.Columns["ImRef"] != null) dataGridView1.Columns["ImRef"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_초기_Ω;
            if (dataGridView1.Columns["ImUp1"] != null) dataGridView1.Columns["ImUp1"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_Ω_상한1;
            if (dataGridView1.Columns["ImUp2"] != null) dataGridView1.Columns["ImUp2"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_Ω_상한2;
            if (dataGridView1.Columns["VoltRef"] != null) dataGridView1.Columns["VoltRef"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_공칭전압;
            if (dataGridView1.Columns["VoltLo"] != null) dataGridView1.Columns["VoltLo"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_V_하한;
            if (dataGridView1.Columns["ModTime"] != null) dataGridView1.Columns["ModTime"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_Ω_수정시간;
            if (dataGridView1.Columns["TransferTime"] != null) dataGridView1.Columns["TransferTime"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_Ω_전송시간;
            if (dataGridView1.Columns["VaModTime"] != null) dataGridView1.Columns["VaModTime"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_VA수정시간;
            if (dataGridView1.Columns["VaTransferTime"] != null) dataGridView1.Columns["VaTransferTime"].HeaderText = Properties.Resources.StringList_InitializeDataGrid_VA전송시간;

            // The two transfer-time columns get headers but are then hidden. Their values are
            // still read from the bound objects by the formatting and sync code.
            if (dataGridView1.Columns["TransferTime"] != null) dataGridView1.Columns["TransferTime"].Visible = false;
            if (dataGridView1.Columns["VaTransferTime"] != null) dataGridView1.Columns["VaTransferTime"].Visible = false;
        }

        /// <summary>
        /// 파일 로딩시 최초 로드될 때 
        /// </summary>
        private void StringList_Load(object sender, EventArgs e)
        {
            // DataGridRefresh's Invoke works here because the form's handle exists by the time
            // Load fires.
            DataGridRefresh();
        }

        /// <summary>
        /// 라운드 목록
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // A selected row is required; without one the click does nothing.
            if (dataGridView1.SelectedRows.Count > 0 &&
                dataGridView1.SelectedRows[0] != null)
            {
                BString obj = (BString)dataGridView1.SelectedRows[0].DataBoundItem;
                // The third argument is true when ModTime is later than TransferTime. The same
                // call is made from the double-click handler.
                Program.main.ShowRoundList((int)obj.StringIdx, obj.Name, obj.ModTime > obj.TransferTime);
            }
        }

        /// <summary>
        /// 행 더블클릭 
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The selected row is used, not e.RowIndex. With full-row selection the double-clicked
            // row is normally the selected one.
            if (dataGridView1.SelectedRows.Count > 0 &&
                dataGridView1.SelectedRows[0] != null)
            {
                BString obj = (BString)dataGridView1.SelectedRows[0].DataBoundItem;
                Program.main.ShowRoundList((int)obj.StringIdx, obj.Name, obj.ModTime > obj.TransferTime);
            }
        }

        /// <summary>
        /// 스트링 추가
        /// </summary>
        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            // A null object and index 0 open the dialog for a new string. The grid is not reloaded
            // here after the dialog closes.
            var win = new Forms.StringEdit(null, 0);
            win.ShowDialog();
        }

        /// <summary>
        /// 스트링 정보 수정
        /// </summary>
        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0 &&
                dataGridView1.SelectedRows[0] != null)
            {
                BString obj = (BString)dataGridView1.SelectedRows[0].DataBoundItem;
                // The bound entity and its StringIdx are passed so the dialog edits that existing
                // string.
                var win = new Forms.StringEdit(obj, obj.StringIdx);
                win.ShowDialog();
            }
        }

        /// <summary>
        /// 그리드뷰 컬럼 타입별 포맷팅
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // ImRef, ImUp1, ImUp2
            CellFormatingImpe(sender, e, "ImRef");
            // Each helper first checks the column's DataPropertyName, so at most one of these
            // calls formats any given cell.
            CellFormatingImpe(sender, e, "ImUp1");
            CellFormatingImpe(sender, e, "ImUp2");

            // VoltRef, VoltLo
            CellFormatingVolt(sender, e, "VoltRef");
            CellFormatingVolt(sender, e, "VoltLo");

            // VaModTime 
            if (((DataGridView)sender).Columns[e.ColumnIndex].DataPropertyName == "VaModTime" && e.RowIndex >= 0)
            {
                DataGridViewRow row = dataGridView1.Rows[e.RowIndex];
                BString p = (BString)row.DataBoundItem;
                // Both comparisons are strict, so a transfer time equal to its modification time
                // does not count as newer and the row is left untinted.
                if (p.TransferTime > p.ModTime && p.VaTransferTime > p.VaModTime)
                {
                    // The light green comes from DrawUtil.Blend and is set on the whole row's
                    // default style, not on a single cell.
                    row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Green, Color.White, 85);
                }
                else
                {
                    // Color.Empty clears the row's own colour so the grid default shows again.
                    // This is needed because rows can be reformatted after their data changes.
                    row.DefaultCellStyle.BackColor = Color.Empty;
                }
            }
        }

        /// <summary>
        /// 그리드뷰 Ω 전용 포매팅
        /// </summary>
        private static void CellFormatingImpe(object sender, DataGridViewCellFormattingEventArgs e, string cName)
        {
            // The helpers are static and read the grid from sender, so they depend only on the
            // event arguments and the column name.
            DataGridView d = (DataGridView)sender;
            if (d.Columns[e.ColumnIndex].DataPropertyName == cName)
            {
                if (e.RowIndex >= 0)
                {
                    // Only long values are reformatted. A null or any other type leaves e.Value as
                    // it is and the grid uses its default formatting.
                    if (d[cName, e.RowIndex].Value is long)
                    {
                        // The stored integer is divided by one million before RawValue formats it.
                        // For example, 6000 becomes 0.006, shown with OHM_RANGE.NONE.
                        RawValue v = new RawValue((long)d[cName, e.RowIndex].Value / 1000000.0, RawValue.OHM_RANGE.NONE, false);
                        e.Value = v.ToString();
                        e.FormattingApplied = true;
                    }
                }
            }
        }

        /// <summary>
        /// 그리드뷰 Volt 전용 포매팅
        /// </summary>
        private static void CellFormatingVolt(object sender, DataGridViewCellFormattingEventArgs e, string cName)
        {
            DataGridView d = (DataGridView)sender;
            if (d.Columns[e.ColumnIndex].DataPropertyName == cName)
            {
                if (e.RowIndex >= 0)
                {
                    if (d[cName, e.RowIndex].Value is long)
                    {
                        // Voltages are divided by one thousand. For example, 12000 becomes 12.0,
                        // formatted with VOLT_RANGE.NONE.
                        RawValue v = new RawValue((long)d[cName, e.RowIndex].Value / 1000.0, RawValue.VOLT_RANGE.NONE, false);
                        e.Value = v.ToString();
                        e.FormattingApplied = true;
                    }
                }
            }
        }

        /// <summary>
        /// 엑셀파일로 내보내기
        /// </summary>
        private void Export(string savePath)
        {
            // Any exception from delete, build or save is written to the console and shown in a
            // message box. The workbook is written only by SaveAs at the end, so a failure before
            // it leaves no new file.
            try
            {
                // 기존 파일이 있으면 삭제한다.
                File.Delete(savePath);

                // 새로운 엑셀파일 생성
                var wb = new XLWorkbook();

                // 시트 생성
                var ws0 = wb.Worksheets.Add(belratec.Properties.Resources.StringList_Export_스트링);

                // 타이틀
                ws0.Cell("B2").Value = belratec.Properties.Resources.StringList_Export_스트링;

                // 헤더
                ws0.Cell("B3").Value = "#";
                // The header row is row 3, columns B to J, under the title in B2. Column D's
                // header text comes from a resource key of another screen.
                ws0.Cell("C3").Value = belratec.Properties.Resources.StringList_InitializeDataGrid_이름;
                ws0.Cell("D3").Value = belratec.Properties.Resources.RecStringImCell_MakeCellSheet_모델;
                ws0.Cell("E3").Value = belratec.Properties.Resources.StringList_Export_셀;
                ws0.Cell("F3").Value = belratec.Properties.Resources.StringList_InitializeDataGrid_초기_Ω;
                ws0.Cell("G3").Value = belratec.Properties.Resources.StringList_InitializeDataGrid_Ω_상한1;
                ws0.Cell("H3").Value = belratec.Properties.Resources.StringList_InitializeDataGrid_Ω_상한2;
                ws0.Cell("I3").Value = belratec.Properties.Resources.StringList_InitializeDataGrid_공칭전압;
                ws0.Cell("J3").Value = belratec.Properties.Resources.StringList_InitializeDataGrid_V_하한;

                // 데이터
                int lastRow = 4;
                // The cast expects the BindingList set by DataGridRefresh. Rows are written in the
                // list's order, one BString per row from row 4.
                var p = (BindingList<BString>)dataGridView1.DataSource;

                foreach (var it in p)
                {
                    ws0.Cell("B" + lastRow.ToString()).Value = it.StringIdx;
                    ws0.Cell("C" + lastRow.ToString()).Value = it.Name;
                    ws0.Cell("D" + lastRow.ToString()).Value = it.Model;
                    ws0.Cell("E" + lastRow.ToString()).Value = it.NumOfCell;
                    // The same scaling as the grid formatting is used, but the results are written
                    // as strings, so these cells hold text rather than numbers.
                    ws0.Cell("F" + lastRow.ToString()).Value = new RawValue(it.ImRef / 1000000.0, RawValue.OHM_RANGE.NONE, false).ToString();
                    ws0.Cell("G" + lastRow.ToString()).Value = new RawValue(it.ImUp1 / 1000000.0, RawValue.OHM_RANGE.NONE, false).ToString();
                    ws0.Cell("H" + lastRow.ToString()).Value = new RawValue(it.ImUp2 / 1000000.0, RawValue.OHM_RANGE.NONE, false).ToString();
                    ws0.Cell("I" + lastRow.ToString()).Value = new RawValue(it.VoltRef / 1000.0, RawValue.VOLT_RANGE.NONE, false).ToString();
                    ws0.Cell("J" + lastRow.ToString()).Value = new RawValue(it.VoltLo / 1000.0, RawValue.VOLT_RANGE.NONE, false).ToString();
                    // After the loop, lastRow is one past the last data row. With two strings,
                    // rows 4 and 5 are filled, lastRow is 6 and lastRow - 1 is 5.
                    lastRow++;
                }

                // The range covers the title, the header and all data rows. Only its first cell is
                // styled, and its first row (B2:J2) is merged into one title cell.
                var title = ws0.Range("B2:J" + (lastRow - 1));
                title.FirstCell().Style.Font.SetBold().
                                 Fill.SetBackgroundColor(XLColor.FromArgb(0, 124, 182)).
                                 Font.SetFontColor(XLColor.White).
                                 Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
                title.FirstRow().Merge();

                var h = ws0.Range("B3:J3");
                h.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                h.Style.Font.Bold = true;

                // 테두리
                ws0.RangeUsed().Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

                // 열 넓이 조정 
                ws0.Columns(1, 1).Width = 2;
                // Columns A and K are kept narrow, as blank margins on either side of the table in
                // B to J.
                ws0.Columns(2, 2).Width = 4;
                ws0.Columns(3, 3).Width = 30;
                ws0.Columns(4, 4).Width = 13;
                ws0.Columns(5, 5).Width = 3.78;
                ws0.Columns(6, 8).Width = 8;
                ws0.Columns(9, 10).Width = 7.56;
                ws0.Columns(11, 11).Width = 2;

                // 숫자 전용 정렬
                ws0.Range("B4:B" + (lastRow - 1)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                // Columns E to J hold numbers formatted as text, so they are aligned right
                // explicitly.
                ws0.Range("E4:J" + (lastRow - 1)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;

                // 모델명 정렬 조정
                ws0.Range("C3:D3").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

                // 스타일 조정
                ws0.Range("B3:J3").Style.Fill.BackgroundColor = XLColor.WhiteSmoke;
                // The double bottom border separates the header row from the data.
                ws0.Range("B3:J3").Style.Border.BottomBorder = XLBorderStyleValues.Double;
                // The font is set from A2 to K on the last data row, which covers the margin
                // columns as well.
                ws0.Range("A2:K" + (lastRow - 1)).Style.Font.FontName = belratec.Properties.Resources.RecMeter_MakeMeterImpeSheet_맑은_고딕;

                // 용지여백 설정
                ws0.PageSetup.Margins.Header = 0.31496062992125984;
                // The margins are in inches: 0.31496 is 0.8 cm and 0.74803 is 1.9 cm (each value
                // in cm divided by 2.54).
                ws0.PageSetup.Margins.Footer = 0.31496062992125984;
                ws0.PageSetup.Margins.Top = 0.7480314960629921;
                ws0.PageSetup.Margins.Bottom = 0.7480314960629921;
                // 0.23622 inches is 0.6 cm, which keeps the side margins narrow.
                ws0.PageSetup.Margins.Left = 0.23622047244094488;
                ws0.PageSetup.Margins.Right = 0.23622047244094488;
                // The print area ends at lastRow itself, one row below the last data row, and
                // includes the margin columns A and K.
                ws0.PageSetup.PrintAreas.Add("A1:K" + (lastRow).ToString());

                // 엑셀파일 저장
                wb.SaveAs(savePath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 스트링 목록 내보내기 버튼 처리 
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            DateTime tNow = DateTime.Now;
            // The suggested name carries a timestamp with a two-digit year and 24-hour time, so
            // each export gets a different default name.
            saveFileDialog1.FileName = "[StringList]_" + tNow.ToString("yyMMdd_HHmmss") + ".xlsx";
            saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.RestoreDirectory = true;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string savePath = saveFileDialog1.FileName;
                try
                {
                    // Deleting first tests the chosen path, so specific messages can be shown for
                    // a bad path, a locked file or missing permission. Export deletes again before
                    // it saves. Deleting a file that does not exist raises no error.
                    File.Delete(savePath); //기존 파일이 있으면 삭제한다.
                }
                catch (ArgumentNullException)
                {
                    // A null path ends the click without any message.
                    return;
                }
                catch (DirectoryNotFoundException)
                {
                    MessageBox.Show(Properties.Resources.RoundList_toolStripButton4_Click_1_경로가_잘못되었습니다_);
                    return;
                }
                catch (IOException)
                {
                    MessageBox.Show(Properties.Resources.RecMeter_toolStripButton1_Click_파일이_사용중입니다_);
                    return;
                }
                catch (NotSupportedException)
                {
                    MessageBox.Show(Properties.Resources.RoundList_toolStripButton4_Click_1_경로가_잘못되었습니다_);
                    return;
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show(Properties.Resources.RecMeter_toolStripButton1_Click_권한이_없습니다_);
                    return;
                }
                // Export is reached only when the delete threw none of the caught exceptions.
                Export(savePath);
            }
        }

        /// <summary>
        /// 스트링 삭제
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0 &&
                dataGridView1.SelectedRows[0] != null)
            {
                // The entity is read before the confirmation so its StringIdx is ready for the
                // commands.
                BString obj = (BString)dataGridView1.SelectedRows[0].DataBoundItem;

                // 확인 팝업
                if (DialogResult.Yes ==
                    MessageBox.Show(Properties.Resources.StringList_toolStripButton7_Click_,
                                    Properties.Resources.StringList_toolStripButton7_Click_스트링_삭제,
                                    MessageBoxButtons.YesNo))
                {
                    // The string's docked window is closed before the delete command is sent.
                    Program.main.CloseDockString(obj.StringIdx);

                    // 명령서 전송
                    Program.main.cmd.SendCommand("MEMory:DELete:STRing " + obj.StringIdx.ToString() + "\r\n");

                    // 스트링 목록 요청
                    Program.main.cmd.SendCommand("MEMory:DATA:STRing?\r\n");
                }
            }
        }

        /// <summary>
        /// 전체 동기화
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Nothing runs unless the user answers Yes.
            if (DialogResult.Yes ==
                MessageBox.Show(
                    Properties.Resources.StringList_toolStripButton1_Click_1_,
                    Properties.Resources.StringList_toolStripButton1_Click_1_전체_동기화,
                    MessageBoxButtons.YesNo)
                )
            {
                // Each click creates a new worker and replaces the field; only DoWork and
                // RunWorkerCompleted are wired.
                worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(SyncAll);
                // A failure is shown, unless the pane was closed (by Disconnect) under the sync.
                worker.RunWorkerCompleted += (s, args) => { if (args.Error != null && !IsDisposed) MessageBox.Show(args.Error.Message); };
                // An exception thrown in SyncAll arrives in args.Error in the completion handler
                // above.
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 전체 동기화 작업
        /// </summary>
        private void SyncAll(object sender, DoWorkEventArgs e)
        {
            // SyncAll runs on the worker thread, so UI work goes through Invoke, which blocks
            // until the UI thread has done it.
            this.Invoke(new MethodInvoker(delegate ()
            {
                Program.main.CloseSubWindows();
            }));

            // 스트링목록 가져오기
            Program.main.WaitWin.Msg = belratec.Properties.Resources.StringList_SyncAll_스트링_목록을_새로고치는_중___;
            // The worker thread sets the wait window's message directly, then sends the list
            // request.
            Program.main.cmd.SendCommand("MEMory:DATA:STRing?\r\n");
            // The loop polls every 50 ms and ends only when the transmit queue is empty and
            // Responce is true. It has no time limit.
            while (Program.main.cmd.TxQueLen() > 0 || Program.main.cmd.Responce == false)
            {
                System.Threading.Thread.Sleep(50);
            }

            // 라운드 목록 및 임피던스 정보 가져오기
            Program.main.WaitWin.Msg = belratec.Properties.Resources.StringList_SyncAll_슬롯_정보_새로고치는_중___;
            // The rows are read on the UI thread, from whatever list is bound to the grid at this
            // moment.
            this.Invoke(new MethodInvoker(delegate ()
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    BString str = (BString)row.DataBoundItem;

                    // 라운드 목록
                    if (str.ModTime > str.TransferTime)
                    {
                        // Round data is requested only for strings whose ModTime is later than
                        // their TransferTime.
                        Program.main.cmd.SendCommand("MEMory:DATA:ROUNd? " + str.StringIdx.ToString() + "\r\n");
                    }

                    // 라운드 가상 임피던스
                    if (str.VaModTime > str.VaTransferTime || str.VaTransferTime == DateTime.MinValue)
                    {
                        // VA data is requested when it changed after the last transfer, or when
                        // VaTransferTime is still DateTime.MinValue (never transferred).
                        Program.main.cmd.SendCommand("MEMory:DATA:REC:STRing:VA? " + str.StringIdx.ToString() + "\r\n");
                    }
                }
            }));
            // The worker waits until all the queued round and VA requests have been sent and
            // answered.
            while (Program.main.cmd.TxQueLen() > 0 || Program.main.cmd.Responce == false)
            {
                System.Threading.Thread.Sleep(50);
            }

            // 레코드 다운로드
            Program.main.WaitWin.Msg = belratec.Properties.Resources.StringList_SyncAll_레코드_다운로드_중___;
            // A separate context is used here so this step does not depend on the grid's data.
            using (var entities = new RecEntities())
            {
                // DB Refresh
                entities.BString.Load();
                // The Where clause is run against the database again, and the result is limited to
                // the current device's serial.
                var stringIdxs = entities.BString.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum).ToList();

                // 역순으로 지난 데이터를 먼저 요청할 수 있도록 한다.
                for (int i = stringIdxs.Count() - 1; i >= 0; i--)
                {
                    // The loop goes from the last element down to index 0. No OrderBy is applied,
                    // so the order is the one the query returns.
                    DBManager.StringUpdateAllRound((int)stringIdxs[i].StringIdx);
                }
            }
            // A final list request and wait means the worker finishes, and the completion handler
            // runs, only after the device has answered.
            Program.main.cmd.SendCommand("MEMory:DATA:STRing?\r\n");
            while (Program.main.cmd.TxQueLen() > 0 || Program.main.cmd.Responce == false)
            {
                System.Threading.Thread.Sleep(50);
            }
        }
    }
}
