/*
 * Shows two grids of meter records from the local database, one for impedance readings and one for
 * VA readings, each filtered to the serial number held in Program.main.cmd.CurrentDevSerialNum. On
 * load the form sends query commands to the device. When the device is offline, it disables the
 * device-side buttons and fills both grids directly from the database. The public LoadRecMetImList
 * and LoadRecMetVaList run a reload on the UI thread, which rebinds a grid to a new query and
 * restyles its columns. The delete and clear buttons send a device command and then a query
 * command, and the export button writes an Excel workbook.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.Entity;
using belratec.DB;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using ClosedXML.Excel;

namespace belratec.Forms
{
    public partial class RecMeter : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Holds the list currently bound to the impedance grid; each DataGridRefreshIm replaces it
        /// with a new list from a new query.
        /// </summary>
        BindingList<BRecIm> _dataIm;
        /// <summary>
        /// Holds the list currently bound to the VA grid; each DataGridRefreshVa replaces it.
        /// </summary>
        BindingList<BRecVa> _dataVa;

        public RecMeter()
        {
            InitializeComponent();

            // With multi-select off, at most one row can be selected, which is why the delete
            // handlers only read SelectedRows[0].
            dataGridViewMetIm.MultiSelect = false;
            dataGridViewMetVa.MultiSelect = false;
        }

        private void RecMeterIm_Load(object sender, EventArgs e)
        {
            // At this point neither grid has a data source, so only the grid-wide settings take
            // effect. Every column-specific step finds no column and is skipped, and the refresh
            // methods run these methods again once columns exist.
            InitializeDataGridIm();
            InitializeDataGridVa();

            Program.main.cmd.SendCommand("MEMory:DATA:REC:METer:IM?\r\n");
            Program.main.cmd.SendCommand("MEMory:DATA:REC:METer:Va?\r\n");

            // When offline, no reply to the queries above can arrive. The device-side buttons are
            // disabled and the grids are filled directly from whatever the database already holds.
            if(Program.main.cmd.IsOnline == false)
            {
                toolStripButtonRefreshIm.Enabled = false;
                toolStripButtonRefreshVa.Enabled = false;
                toolStripButtonDelete.Enabled = false;
                toolStripButton5.Enabled = false;
                toolStripButton2.Enabled = false;
                toolStripButton3.Enabled = false;

                DataGridRefreshIm();
                DataGridRefreshVa();
            }
        }

        /// <summary>
        /// Can be called before or after binding. Each column step is guarded by a null check, so
        /// on an unbound grid only the grid-wide settings apply.
        /// </summary>
        private void InitializeDataGridIm()
        {
            // 데이터 열 고정 및 형식 변경
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            defaultStyle.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewMetIm.RowsDefaultCellStyle = defaultStyle;
            dataGridViewMetIm.AllowUserToAddRows = false;
            dataGridViewMetIm.AllowUserToDeleteRows = false;
            dataGridViewMetIm.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewMetIm.ReadOnly = true;
            dataGridViewMetIm.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;// 각 셀이 모두 보일 수 있도록 공간확보
            // Columns are generated from the properties of the bound record type. That is why the
            // code below finds columns by property name rather than creating them.
            dataGridViewMetIm.AutoGenerateColumns = true;

            CultureInfo current_culture = CultureInfo.CurrentCulture;

            DataGridViewColumn column = dataGridViewMetIm.Columns["Time"];
            if (column != null)
            {
                column.Name = "Time";
                column.HeaderText = "Time"; 
                column.DataPropertyName = "Time";
                // Appends a 24-hour clock with seconds to the current culture's short date
                // pattern, so the date order follows the user's locale while the time format stays
                // fixed.
                column.DefaultCellStyle.Format = current_culture.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
            }

            if (dataGridViewMetIm.Columns["Impe"] != null)
            {
                dataGridViewMetIm.Columns["Impe"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;// Impedance 우측 정렬
            }
            if (dataGridViewMetIm.Columns["Volt"] != null)
            {
                dataGridViewMetIm.Columns["Volt"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;// Volt 우측 정렬
            }
            if (dataGridViewMetIm.Columns["Temp"] != null)
            {
                dataGridViewMetIm.Columns["Temp"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;// Temp 우측 정렬
            }

            // Hides helper and key fields of the record so that only the measured values and the
            // time stay visible in the grid.
            if (dataGridViewMetIm.Columns["VoltMilli"] != null)
            {
                dataGridViewMetIm.Columns["VoltMilli"].Visible = false;//전압 단위변경 보이지 않게
            }
            if (dataGridViewMetIm.Columns["TempCenti"] != null)
            {
                dataGridViewMetIm.Columns["TempCenti"].Visible = false;//온도 단위변경 보이지 않게
            }
            if (dataGridViewMetIm.Columns["ImMicro"] != null)
            {
                dataGridViewMetIm.Columns["ImMicro"].Visible = false;//단위변경 보이지 않게
            }

            if (dataGridViewMetIm.Columns["DevSerialNum"] != null)
            {
                dataGridViewMetIm.Columns["DevSerialNum"].Visible = false;//장비 시리얼 no.  보이지 않게
            }
            if (dataGridViewMetIm.Columns["RoundIdx"] != null)
            {
                dataGridViewMetIm.Columns["RoundIdx"].Visible = false;//Round idx 보이지 않게
            }
            if (dataGridViewMetIm.Columns["StringIdx"] != null)
            {
                dataGridViewMetIm.Columns["StringIdx"].Visible = false;//String idx 보이지 않게
            }
            if (dataGridViewMetIm.Columns["CellIdx"] != null)
            {
                dataGridViewMetIm.Columns["CellIdx"].Visible = false;//CellIdx 보이지 않게
            }

            //컬럼 헤더명 변경
            if (dataGridViewMetIm.Columns["Impedance"] != null)
            {
                dataGridViewMetIm.Columns["Impedance"].HeaderText = Properties.Resources.RecMeter_InitializeDataGridIm_임피던스;
            }
            if (dataGridViewMetIm.Columns["Volt"] != null)
            {
                dataGridViewMetIm.Columns["Volt"].HeaderText = Properties.Resources.RecMeter_InitializeDataGridIm_전압;
            }
            if (dataGridViewMetIm.Columns["Temp"] != null)
            {
                dataGridViewMetIm.Columns["Temp"].HeaderText = Properties.Resources.RecMeter_InitializeDataGridIm_온도;
            }
            if (dataGridViewMetIm.Columns["Time"] != null)
            {
                dataGridViewMetIm.Columns["Time"].HeaderText = Properties.Resources.RecMeter_InitializeDataGridIm_시간;
            }
        }

        /// <summary>
        /// Invoke runs the reload synchronously on the thread that owns the form's handle, so this
        /// method can be called from a non-UI thread. The calling thread waits until the grid has
        /// been rebound.
        /// </summary>
        public void LoadRecMetImList()
        {
            this.Invoke(new MethodInvoker(this.DataGridRefreshIm));
        }

        void DataGridRefreshIm()
        {
            // A short-lived context is used per reload. After disposal, the bound list keeps the
            // entities that were already loaded, but no further changes are tracked.
            using (RecEntities context = new RecEntities())
            {
                // Load pulls the matching rows into the context's Local cache in Time order.
                // ToBindingList then wraps that cache, so the grid sees exactly the records of
                // this query. Only rows with StringIdx 0 and RoundIdx 0 for the current device
                // serial are loaded.
                context.BRecIm.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == 0 && x.RoundIdx == 0)
                    .OrderBy(x => x.Time).Load();
                _dataIm = context.BRecIm.Local.ToBindingList();
                dataGridViewMetIm.DataSource = _dataIm;
            }
            dataGridViewMetIm.Refresh();

            InitializeDataGridIm();
        }

        /// <summary>
        /// Same thread-marshalling wrapper as LoadRecMetImList, but for the VA grid.
        /// </summary>
        public void LoadRecMetVaList()
        {
            this.Invoke(new MethodInvoker(this.DataGridRefreshVa));
        }

        void DataGridRefreshVa()
        {
            using (RecEntities context = new RecEntities())
            {
                // Unlike the impedance grid, this filters on device serial and StringIdx only,
                // because the VA query has no RoundIdx condition.
                context.BRecVa.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == 0)
                    .OrderBy(x => x.Time).Load();
                _dataVa = context.BRecVa.Local.ToBindingList();
                dataGridViewMetVa.DataSource = _dataVa;
            }
            dataGridViewMetVa.Refresh();

            InitializeDataGridVa();
        }

        /// <summary>
        /// Mirrors InitializeDataGridIm for the VA grid, with the same null-guarded column steps
        /// and a different set of hidden columns and headers.
        /// </summary>
        private void InitializeDataGridVa()
        {
            // 데이터 열 고정 및 형식 변경
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            defaultStyle.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewMetVa.RowsDefaultCellStyle = defaultStyle;
            dataGridViewMetVa.AllowUserToAddRows = false;
            dataGridViewMetVa.AllowUserToDeleteRows = false;
            dataGridViewMetVa.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewMetVa.ReadOnly = true;
            dataGridViewMetVa.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;// 각 셀이 모두 보일 수 있도록 공간확보
            dataGridViewMetVa.AutoGenerateColumns = true;

            CultureInfo current_culture = CultureInfo.CurrentCulture;

            DataGridViewColumn column = dataGridViewMetVa.Columns["Time"];
            if (column != null)
            {
                column.Name = "Time";
                column.HeaderText = "Time";
                column.DataPropertyName = "Time";                
                column.DefaultCellStyle.Format = current_culture.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
            }

            if (dataGridViewMetVa.Columns["DevSerialNum"] != null)
            {
                dataGridViewMetVa.Columns["DevSerialNum"].Visible = false;//장비 시리얼 no.  보이지 않게
            }

            if (dataGridViewMetVa.Columns["StringIdx"] != null)
            {
                dataGridViewMetVa.Columns["StringIdx"].Visible = false;//String idx 보이지 않게
            }

            if (dataGridViewMetVa.Columns["MainMilli"] != null)
            {
                dataGridViewMetVa.Columns["MainMilli"].Visible = false;//MainMilli 보이지 않게
            }
            if (dataGridViewMetVa.Columns["SubMilli"] != null)
            {
                dataGridViewMetVa.Columns["SubMilli"].Visible = false;//SubMilli 보이지 않게
            }
            if (dataGridViewMetVa.Columns["Idx"] != null)
            {
                dataGridViewMetVa.Columns["Idx"].Visible = false;//Idx 보이지 않게
            }


            //컬럼 헤더명 변경
            if (dataGridViewMetVa.Columns["Mode"] != null)
            {
                dataGridViewMetVa.Columns["Mode"].HeaderText = Properties.Resources.RecMeter_InitializeDataGridVa_측정모드;
            }
            if (dataGridViewMetVa.Columns["Main"] != null)
            {
                dataGridViewMetVa.Columns["Main"].HeaderText = Properties.Resources.RecMeter_InitializeDataGridVa_측정값_1;
            }
            if (dataGridViewMetVa.Columns["Sub"] != null)
            {
                dataGridViewMetVa.Columns["Sub"].HeaderText = Properties.Resources.RecMeter_InitializeDataGridVa_측정값_2;
            }
            if (dataGridViewMetVa.Columns["Time"] != null)
            {
                dataGridViewMetVa.Columns["Time"].HeaderText = Properties.Resources.RecMeter_InitializeDataGridIm_시간;
            }
        }

        /// <summary>
        /// Only sends the query. The grid itself is not reloaded here, and this handler does not
        /// call LoadRecMetImList.
        /// </summary>
        private void toolStripButtonRefreshIm_Click(object sender, EventArgs e)
        {
            Program.main.cmd.SendCommand("MEMory:DATA:REC:METer:IM?\r\n");
        }

        private void toolStripButtonRefreshVa_Click(object sender, EventArgs e)
        {
            Program.main.cmd.SendCommand("MEMory:DATA:REC:METer:Va?\r\n");
        }

        /// <summary>
        /// Is wired to the export button on both tab pages. The workbook it writes is the same
        /// whichever tab is active.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            // The default name carries a timestamp down to the second (two-digit year), so
            // repeated exports normally get different names.
            sfd.FileName = "[Meter]_" + DateTime.Now.ToString("yyMMdd_HHmmss") + ".xlsx";
            sfd.Filter = "Excel files (*.xlsx)|*.xlsx";
            sfd.FilterIndex = 2;
            sfd.RestoreDirectory = true;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string savePath = sfd.FileName;
                try
                {
                    // Removes an existing file first so that SaveAs writes a new workbook.
                    // File.Delete does nothing if the file does not exist. Each failure it raises
                    // ends the export with a message before any workbook is built.
                    File.Delete(savePath);
                }
                catch (System.ArgumentNullException)
                {
                    // Returns without any message.
                    return;
                }
                catch (DirectoryNotFoundException)
                {
                    MessageBox.Show(belratec.Properties.Resources.RecMeter_toolStripButton1_Click_경로가_잘못되었습니다_);
                    return;
                }
                catch (IOException)
                {
                    MessageBox.Show(belratec.Properties.Resources.RecMeter_toolStripButton1_Click_파일이_사용중입니다_);
                    return;
                }
                catch (NotSupportedException)
                {
                    MessageBox.Show(belratec.Properties.Resources.RecMeter_toolStripButton1_Click_경로가_잘못되었습니다_);
                    return;
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show(belratec.Properties.Resources.RecMeter_toolStripButton1_Click_권한이_없습니다_);
                    return;
                }

                // Runs only after the delete step succeeded or found nothing to delete.
                ExportVa(savePath);
            }
        }

        /// <summary>
        /// Builds an impedance sheet from the database, not from the grid. It filters by device
        /// serial and StringIdx 0 with no RoundIdx condition, and sorts by CellIdx rather than
        /// Time. Layout: the title is in B2, headers are in B3:E3 and data starts at row 4. If no
        /// record matches, it returns before adding a sheet.
        /// </summary>
        public static void MakeMeterImpeSheet(XLWorkbook wb)
        {
            BindingList<BRecIm> _data;
            int rowOffset;

            using (RecEntities context = new RecEntities())
            {
                context.BRecIm.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == 0)
                    .OrderBy(x => x.CellIdx).Load();
                _data = context.BRecIm.Local.ToBindingList();
            }
            if (_data.Count == 0)
            {
                return;
            }

            var sheet = wb.Worksheets.Add(Properties.Resources.RecMeter_MakeMeterImpeSheet_Meter_Impedance);

            sheet.Cell("B2").Value = Properties.Resources.RecMeter_MakeMeterImpeSheet_측정_결과;
            sheet.Cell("B3").Value = Properties.Resources.RecMeter_InitializeDataGridIm_임피던스;
            sheet.Cell("C3").Value = Properties.Resources.RecMeter_InitializeDataGridIm_전압;
            sheet.Cell("D3").Value = Properties.Resources.RecMeter_InitializeDataGridIm_온도;
            sheet.Cell("E3").Value = Properties.Resources.RecMeter_InitializeDataGridIm_시간;

            // Data starts one row below the header row. After the loop, rowOffset is one past the
            // last data row. For example, with three records the data fills rows 4 to 6 and
            // rowOffset ends at 7.
            rowOffset = 4;

            foreach (BRecIm r in _data)
            {
                sheet.Cell("B" + rowOffset.ToString()).Value = r.Impedance;
                sheet.Cell("C" + rowOffset.ToString()).Value = r.Volt;
                sheet.Cell("D" + rowOffset.ToString()).Value = r.Temp;
                sheet.Cell("E" + rowOffset.ToString()).Value = r.Time;
                rowOffset++;
            }


            // With three records this range is B2:E6. Its first row (B2:E2) is merged into the
            // title bar, and only its first cell receives the title style.
            var titleCell = sheet.Range("B2:E" + (rowOffset - 1).ToString());
            titleCell.FirstCell().Style.Font.SetBold().Fill.SetBackgroundColor(XLColor.FromArgb(0, 124, 182)).Font.SetFontColor(XLColor.White)
                .Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
            titleCell.FirstRow().Merge();

            var headerCell = sheet.Range("B3:E3");
            headerCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            headerCell.Style.Font.Bold = true;
            headerCell.Style.Fill.BackgroundColor = XLColor.WhiteSmoke;
            headerCell.Style.Border.BottomBorder = XLBorderStyleValues.Double;

            // Draws a medium frame around the title, header and data together, using the same
            // B2:E(last data row) range as above.
            sheet.Range("B2:E" + (rowOffset - 1).ToString()).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

            // Columns A and F are kept narrow as margins on either side of the table. Column E is
            // wider because it holds the time.
            sheet.Column(1).Width = 3;
            sheet.Columns(2, 4).Width = 18;
            sheet.Column(5).Width = 33;
            sheet.Column(6).Width = 3;

            sheet.Range("B2:E" + (rowOffset - 1).ToString()).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;


            // The font range starts at A1, so the narrow left margin column gets the same font as
            // the table.
            sheet.Range("A1:E" + (rowOffset - 1).ToString()).Style.Font.FontName = Properties.Resources.RecMeter_MakeMeterImpeSheet_맑은_고딕;

            sheet.PageSetup.PaperSize = XLPaperSize.A4Paper;
            sheet.PageSetup.PageOrientation = XLPageOrientation.Portrait;
            // ClosedXML takes page margins in inches.
            sheet.PageSetup.Margins.Header = 0.31496062992125984;
            sheet.PageSetup.Margins.Footer = 0.31496062992125984;
            sheet.PageSetup.Margins.Top = 0.7480314960629921;
            sheet.PageSetup.Margins.Bottom = 0.7480314960629921;
            sheet.PageSetup.Margins.Left = 0.23622047244094488;
            sheet.PageSetup.Margins.Right = 0.23622047244094488;
            // The print area extends one row past the last data row and includes column F. With
            // three records it is A1:F7.
            sheet.PageSetup.PrintAreas.Add("A1:F" + rowOffset.ToString());
        }

        private void ExportVa(string savePath)
        {
            var wb = new XLWorkbook();

            // RoundList.MakeVaSheet runs before the impedance sheet is added, so this call order
            // decides which step works on the workbook first.
            RoundList.MakeVaSheet(wb, null);
            MakeMeterImpeSheet(wb);

            // Writes to the path that toolStripButton1_Click has already cleared.
            wb.SaveAs(savePath);
        }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            // DataBoundItem is cast to BRecIm, which holds because this grid is only ever bound to
            // the BRecIm list in DataGridRefreshIm.
            if (dataGridViewMetIm.SelectedRows.Count > 0 && dataGridViewMetIm.SelectedRows[0] != null)
            {
                BRecIm rec = (BRecIm)dataGridViewMetIm.SelectedRows[0].DataBoundItem;
                if (DialogResult.Yes == MessageBox.Show(belratec.Properties.Resources.RecMeter_toolStripButtonDelete_Click_Rec_Del, belratec.Properties.Resources.RecMeter_toolStripButtonDelete_Click_레코드_삭제, System.Windows.Forms.MessageBoxButtons.YesNo))
                {
                    // The device record is identified by CellIdx. The query sent next lets the
                    // device report its updated list.
                    Program.main.cmd.SendCommand("MEMory:DELete:REC:METer:IMpedance " + rec.CellIdx.ToString() + "\r\n");
                    Program.main.cmd.SendCommand("MEMory:DATA:REC:METer:IMpedance?\r\n");
                }
            }
        }

        /// <summary>
        /// Clears all impedance records on the device after confirmation, then sends a query for
        /// the remaining list.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            if(DialogResult.Yes == MessageBox.Show(belratec.Properties.Resources.RecMeter_toolStripButton5_Click_meter_impe_all_del, belratec.Properties.Resources.RecMeter_toolStripButtonDelete_Click_레코드_삭제, System.Windows.Forms.MessageBoxButtons.YesNo))
            {
                Program.main.cmd.SendCommand("MEMory:CLEar:REC:METer:IMpedance\r\n");
                Program.main.cmd.SendCommand("MEMory:DATA:REC:METer:IMpedance?\r\n");
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (dataGridViewMetVa.SelectedRows.Count > 0 && dataGridViewMetVa.SelectedRows[0] != null)
            { 
                // The cast to BRecVa matches the list that DataGridRefreshVa binds to this grid.
                // The device record is identified by its Idx.
                BRecVa rec = (BRecVa)dataGridViewMetVa.SelectedRows[0].DataBoundItem;
                if (DialogResult.Yes == MessageBox.Show(belratec.Properties.Resources.RecMeter_toolStripButtonDelete_Click_Rec_Del, belratec.Properties.Resources.RecMeter_toolStripButtonDelete_Click_레코드_삭제, System.Windows.Forms.MessageBoxButtons.YesNo))
                {
                    Program.main.cmd.SendCommand("MEMory:DELete:REC:METer:VA " + rec.Idx.ToString() + "\r\n");
                    Program.main.cmd.SendCommand("MEMory:DATA:REC:METer:VA?\r\n");
                }
            }
        }

        /// <summary>
        /// Clears all VA records on the device after confirmation, then sends a query so the VA
        /// list can be reported again.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show(belratec.Properties.Resources.RecMeter_toolStripButton3_Click_meter_va_del_all, belratec.Properties.Resources.RecMeter_toolStripButtonDelete_Click_레코드_삭제, System.Windows.Forms.MessageBoxButtons.YesNo))
            {
                Program.main.cmd.SendCommand("MEMory:CLEar:REC:METer:VA\r\n");
                Program.main.cmd.SendCommand("MEMory:DATA:REC:METer:VA?\r\n");
            }
        }
    }
}
