/*
 * Shows one string's stored rounds, V·A records and per-cell impedance records for the connected
 * device in a docked window with three grid tabs, and can export them to an Excel workbook. All
 * grids are filled from the local RecEntities database, filtered by
 * Program.main.cmd.CurrentDevSerialNum and _sIdx. Toolbar actions send text commands to the device
 * through Program.main.cmd.SendCommand and do not touch the grids. The round and V·A grids are
 * rebound in DataGridRefresh, which runs on Load and through LoadRoundList, and the cell grid is
 * rebound each time its tab is selected. Export writes a summary sheet from the round grid's
 * current data source, then calls the static MakeVaSheet and MakeRoundSheet, which query the
 * database themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using ClosedXML.Excel;
using belratec.DB;
using belratec.Properties;

namespace belratec
{
	public partial class RoundList : DockContent
	{
		/// <summary>
		/// String index of the device that this window shows; it filters every query and is the
		/// argument of every command sent from here.
		/// </summary>
		public readonly int _sIdx=0;
		private readonly string _sName;

		/// <summary>
		/// reqDownload asks the device to send the rounds and V·A records again, but no reply is
		/// read here. The grids show whatever the database holds when DataGridRefresh runs on Load.
		/// </summary>
		public RoundList(int stringIdx, string strName, bool reqDownload)
		{
			_sIdx = stringIdx;
			_sName = strName;
			InitializeComponent();
			// Runs after InitializeComponent, so the resource values applied there cannot replace
			// the title, e.g. "3.Battery" for index 3 and name "Battery".
			this.Text = stringIdx.ToString() + "." + strName;

			dataGridViewCell.MultiSelect = false; //단일 선택(멀티 선택 금지)
			dataGridViewRound.MultiSelect = false; //단일 선택(멀티 선택 금지)
			dataGridViewVa.MultiSelect = false; //단일 선택(멀티 선택 금지)

			if (reqDownload)
			{
				Program.main.cmd.SendCommand("MEMory:DATA:ROUNd? " + _sIdx.ToString() + "\r\n");
				Program.main.cmd.SendCommand("MEMory:DATA:REC:STRing:VA? " + _sIdx.ToString() + "\r\n");
			}

			// Offline, the refresh, update-all, delete and V·A-clear buttons start disabled.
			// tabPage1_SelectedIndexChanged also keeps delete and clear disabled while offline.
			if (!Program.main.cmd.IsOnline)
			{
				toolStripButtonRefresh.Enabled = false;
				toolStripButtonUpdateAllRound.Enabled = false;
				toolStripButtonDelete.Enabled = false;
				toolStripButton5.Enabled = false;
			}
		}

		/// <summary>
		/// Entry point for callers on other threads. Invoke runs DataGridRefresh on the UI thread
		/// and blocks the caller until it finishes, and it needs the window handle to exist
		/// already.
		/// </summary>
		public void LoadRoundList()
		{
			this.Invoke(new MethodInvoker(DataGridRefresh));
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only requests fresh data from the device. The grids stay as they are until
		/// DataGridRefresh runs again.
		/// </summary>
		private void toolStripButtonRefresh_Click(object sender, EventArgs e)
		{
			Program.main.cmd.SendCommand("MEMory:DATA:ROUNd? " + _sIdx.ToString() + "\r\n");
			Program.main.cmd.SendCommand("MEMory:DATA:REC:STRing:VA? " + _sIdx.ToString() + "\r\n");
		}

		/// <summary>
		/// Each query uses its own short-lived context. Load fills Local, and Local.ToBindingList
		/// gives a list that stays bound after the context is disposed. Rounds are listed newest
		/// index first and V·A records newest time first.
		/// </summary>
		public void DataGridRefresh()
		{
			using (RecEntities db = new RecEntities())
			{
				db.BRound.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == _sIdx).OrderByDescending(x => x.RoundIdx).Load();
				BindingList<BRound> roundBind = db.BRound.Local.ToBindingList();
				dataGridViewRound.DataSource = roundBind;
			}

			using (RecEntities db = new RecEntities())
			{
				db.BRecVa.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == _sIdx).OrderByDescending(x => x.Time).Load();
				BindingList<BRecVa> vaBind = db.BRecVa.Local.ToBindingList();
				dataGridViewVa.DataSource = vaBind;
			}

			// Must follow the binding, because the columns are generated from the bound entity
			// properties. Before that, every Columns[...] lookup in InitializeDataGrid returns
			// null and its setting is skipped.
			InitializeDataGrid();
			dataGridViewRound.Refresh();
			dataGridViewVa.Refresh();
		}

		/// <summary>
		/// Cell Tab의 DataGridview 데이터 바인딩
		/// </summary>
		private void dataGridViewCellBindData()
		{
			using (RecEntities db = new RecEntities())
			{
				// Records are ordered by descending RoundIdx, then CellIdx, so in the Distinct
				// below the first record kept for each group comes from the highest round.
				db.BRecIm.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == _sIdx).OrderByDescending(x => x.RoundIdx).ThenBy(x => x.CellIdx).Load();
				BindingList<BRecIm> b = db.BRecIm.Local.ToBindingList();

				if (b.Count > 0)
				{
					// Distinct keeps the first element of each group that the comparer treats as
					// equal, so the ordering above decides which record survives. The result is
					// then re-sorted by ImMicro, highest first.
					BindingList<BRecIm> b1 = new BindingList<BRecIm>(b.Distinct(new CompareCellIdx()).OrderByDescending(x => x.ImMicro).ToList());
					dataGridViewCell.DataSource = b1;
				}
				else
				{
					// With no records the data source is cleared, so no rows or generated columns
					// remain from an earlier binding.
					dataGridViewCell.DataSource = null;
				}
			}
		}

		private void RoundList_Load(object sender, EventArgs e)
		{
			DataGridRefresh();
		}

		/// <summary>
		/// The round opens only when it was downloaded at least once (TransferTime later than
		/// DateTime.MinValue) or when the device is online. Otherwise a message box is shown.
		/// </summary>
		private void toolStripButton3_Click(object sender, EventArgs e)
		{
			//그리드 선택을 안했으면
			if (dataGridViewRound.SelectedRows.Count <= 0 || dataGridViewRound.SelectedRows[0] == null)
			{
				return;
			}

			BRound round = ((BRound)dataGridViewRound.SelectedRows[0].DataBoundItem);
			if (round.TransferTime > DateTime.MinValue || Program.main.cmd.IsOnline)
			{
				// The last argument is true when ModTime is later than TransferTime, the opposite
				// of the case that dataGridViewRound_CellFormatting tints green.
				Program.main.ShowRecImList(_sIdx, _sName, (int)round.RoundIdx, round.ModTime > round.TransferTime);
			}
			else
			{
				MessageBox.Show(Resources.RoundList_toolStripButton6_Click_캐시된_데이터가_없습니다_);
			}
		}

		private void RoundList_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Takes this window out of Program.main.RoundLists, so the list holds no closed
			// window.
			Program.main.RoundLists.Remove(this);
		}

		private void RoundList_Shown(object sender, EventArgs e)
		{
		}

		private void RoundList_DockStateChanged(object sender, EventArgs e)
		{
		}

		private void RoundList_Activated(object sender, EventArgs e)
		{
		}

		private void toolStripButton4_Click(object sender, EventArgs e)
		{

		}
		private void toolStripButtonUpdateAllRound_Click(object sender, EventArgs e)
		{
			// Selecting the round tab raises SelectedIndexChanged when the tab actually changes,
			// which re-evaluates the delete and clear buttons before the update starts.
			tabPage1.SelectedTab = tabPageRound;
			DBManager.StringUpdateAllRound(_sIdx);
		}
		private void toolStripButton6_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow r in dataGridViewRound.Rows)
			{
				BRound round = (BRound)r.DataBoundItem;
				if (round.TransferTime > DateTime.MinValue || Program.main.cmd.IsOnline)
				{
					Program.main.ShowRecImList(_sIdx, _sName, (int)round.RoundIdx, round.ModTime > round.TransferTime);
				}
				else
				{
					MessageBox.Show(Resources.RoundList_toolStripButton6_Click_캐시된_데이터가_없습니다_);
				}
			}
		}

		/// <summary>
		/// Uses the selected row rather than e.RowIndex. With FullRowSelect and MultiSelect off,
		/// this is the single row that was clicked.
		/// </summary>
		private void dataGridViewRound_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			//그리드 선택을 안했으면
			if (dataGridViewRound.SelectedRows.Count <= 0 || dataGridViewRound.SelectedRows[0] == null)
			{
				return;
			}

			BRound round = ((BRound)dataGridViewRound.SelectedRows[0].DataBoundItem);
			if (round.TransferTime > DateTime.MinValue || Program.main.cmd.IsOnline)
			{
				Program.main.ShowRecImList(_sIdx, _sName, (int)round.RoundIdx, round.ModTime > round.TransferTime);
			}
			else
			{
				MessageBox.Show(Resources.RoundList_toolStripButton6_Click_캐시된_데이터가_없습니다_);
			}
		}


		/// <summary>
		/// 라운드 목록의 DataGridview 초기화
		/// </summary>
		private void InitializeDataGrid()
		{
			// A new style object is built on each call and shared by the round and V·A grids as
			// their row default.
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			dataGridViewCellStyle.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			dataGridViewRound.RowsDefaultCellStyle = dataGridViewCellStyle;
			dataGridViewRound.AllowUserToAddRows = false; //행 추가 금지
			dataGridViewRound.AllowUserToDeleteRows = false; //행 삭제 금지
			dataGridViewRound.SelectionMode = DataGridViewSelectionMode.FullRowSelect; //행 선택 
			dataGridViewRound.ReadOnly = true; //읽기전용
			dataGridViewRound.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			dataGridViewRound.AutoGenerateColumns = true;

			// The current culture's short date pattern gives round times a date with no time of
			// day, while V·A and cell times below add HH:mm:ss.
			CultureInfo ci = CultureInfo.CurrentCulture;

			DataGridViewColumn col = dataGridViewRound.Columns["Time"];
			if (col != null)
			{
				col.Name = "Time";
				col.HeaderText = "Time";
				col.DataPropertyName = "Time";
				col.DefaultCellStyle.Format = ci.DateTimeFormat.ShortDatePattern;
			}
			if (dataGridViewRound.Columns["NumOfRec"] != null)
			{
				dataGridViewRound.Columns["NumOfRec"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}
			if (dataGridViewRound.Columns["ImAvg"] != null)
			{
				dataGridViewRound.Columns["ImAvg"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}


			// DevSerialNum and StringIdx hold the same value on every row, because the query
			// filters on both.
			if (dataGridViewRound.Columns["DevSerialNum"] != null)
			{
				dataGridViewRound.Columns["DevSerialNum"].Visible = false;
			}
			if (dataGridViewRound.Columns["StringIdx"] != null)
			{
				dataGridViewRound.Columns["StringIdx"].Visible = false;
			}

			if (dataGridViewRound.Columns["RoundIdx"] != null)
			{
				dataGridViewRound.Columns["RoundIdx"].HeaderText = Resources.RoundList_DataGridViewCellInit_슬롯;
			}

			if (dataGridViewRound.Columns["ModTime"] != null)
			{
				dataGridViewRound.Columns["ModTime"].HeaderText = Resources.RoundList_InitializeDataGrid_수정시간;
				// Both ModTime and TransferTime are moved to the last position. The later move
				// pushes ModTime to second-to-last, and since TransferTime is hidden, ModTime is
				// the last visible column.
				dataGridViewRound.Columns["ModTime"].DisplayIndex = dataGridViewRound.Columns.Count - 1;
			}
			if (dataGridViewRound.Columns["TransferTime"] != null)
			{
				dataGridViewRound.Columns["TransferTime"].HeaderText = Resources.RoundList_InitializeDataGrid_전송시간;
				dataGridViewRound.Columns["TransferTime"].DisplayIndex = dataGridViewRound.Columns.Count - 1;
				dataGridViewRound.Columns["TransferTime"].Visible = false;
			}
			if (dataGridViewRound.Columns["NumOfRec"] != null)
			{
				dataGridViewRound.Columns["NumOfRec"].HeaderText = Resources.RoundList_InitializeDataGrid_레코드_수;
			}
			if (dataGridViewRound.Columns["ImAvg"] != null)
			{
				dataGridViewRound.Columns["ImAvg"].HeaderText = Resources.RoundList_InitializeDataGrid_평균_Ω;
			}

			dataGridViewVa.RowsDefaultCellStyle = dataGridViewCellStyle;
			dataGridViewVa.AllowUserToAddRows = false; //행 추가 금지
			dataGridViewVa.AllowUserToDeleteRows = false; //행 삭제 금지
			dataGridViewVa.SelectionMode = DataGridViewSelectionMode.FullRowSelect; //행 선택 
			dataGridViewVa.ReadOnly = true; //읽기전용
			dataGridViewVa.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			dataGridViewVa.AutoGenerateColumns = true;

			CultureInfo ci2 = CultureInfo.CurrentCulture;

			DataGridViewColumn col2 = dataGridViewVa.Columns["Time"];
			if (col2 != null)
			{
				col2.Name = "Time";
				col2.HeaderText = "Time";
				col2.DataPropertyName = "Time";
				col2.DefaultCellStyle.Format = ci2.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
			}

			if (dataGridViewVa.Columns["DevSerialNum"] != null)
			{
				dataGridViewVa.Columns["DevSerialNum"].Visible = false;
			}
			if (dataGridViewVa.Columns["StringIdx"] != null)
			{
				dataGridViewVa.Columns["StringIdx"].Visible = false;
			}
			if (dataGridViewVa.Columns["MainMilli"] != null)
			{
				dataGridViewVa.Columns["MainMilli"].Visible = false;
			}
			if (dataGridViewVa.Columns["SubMilli"] != null)
			{
				dataGridViewVa.Columns["SubMilli"].Visible = false;
			}
			// Idx is only hidden. It stays on the bound BRecVa and is the record number sent by
			// the V·A delete command.
			if (dataGridViewVa.Columns["Idx"] != null)
			{
				dataGridViewVa.Columns["Idx"].Visible = false;
			}


			if (dataGridViewVa.Columns["Mode"] != null)
			{
				dataGridViewVa.Columns["Mode"].HeaderText = Resources.RoundList_InitializeDataGrid_측정모드;
			}

			if (dataGridViewVa.Columns["Main"] != null)
			{
				dataGridViewVa.Columns["Main"].HeaderText = Resources.RoundList_InitializeDataGrid_측정값_1;
			}
			if (dataGridViewVa.Columns["Sub"] != null)
			{
				dataGridViewVa.Columns["Sub"].HeaderText = Resources.RoundList_InitializeDataGrid_측정값_2;
			}
			// Replaces the "Time" header set a few lines above with the localized text.
			if (dataGridViewVa.Columns["Time"] != null)
			{
				dataGridViewVa.Columns["Time"].HeaderText = Resources.RoundList_InitializeDataGrid_시간;
			}
		}

		/// <summary>
		/// Cell Tab의 DataGridview 초기화
		/// </summary>
		private void DataGridViewCellInit()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			dataGridViewCellStyle.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			dataGridViewCell.RowsDefaultCellStyle = dataGridViewCellStyle;
			dataGridViewCell.AllowUserToAddRows = false; //행 추가 금지
			dataGridViewCell.AllowUserToDeleteRows = false; //행 삭제 금지
			dataGridViewCell.SelectionMode = DataGridViewSelectionMode.FullRowSelect; //행 선택 
			dataGridViewCell.ReadOnly = true; //읽기전용
			dataGridViewCell.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			dataGridViewCell.AutoGenerateColumns = true;

			CultureInfo ci = CultureInfo.CurrentCulture;

			DataGridViewColumn col = dataGridViewCell.Columns["Time"];
			if (col != null)
			{
				col.Name = "Time";
				col.HeaderText = "Time";
				col.DataPropertyName = "Time";
				col.DefaultCellStyle.Format = ci.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
			}

			if (dataGridViewCell.Columns["DevSerialNum"] != null)
			{
				dataGridViewCell.Columns["DevSerialNum"].Visible = false;
			}
			if (dataGridViewCell.Columns["StringIdx"] != null)
			{
				dataGridViewCell.Columns["StringIdx"].Visible = false;
			}
			// The raw integer columns VoltMilli, ImMicro and TempCenti are hidden while Volt,
			// Impedance and Temp stay visible. ImMicro still decides the row order in
			// dataGridViewCellBindData.
			if (dataGridViewCell.Columns["VoltMilli"] != null)
			{
				dataGridViewCell.Columns["VoltMilli"].Visible = false;
			}
			if (dataGridViewCell.Columns["ImMicro"] != null)
			{
				dataGridViewCell.Columns["ImMicro"].Visible = false;
			}
			if (dataGridViewCell.Columns["TempCenti"] != null)
			{
				dataGridViewCell.Columns["TempCenti"].Visible = false;
			}

			if (dataGridViewCell.Columns["RoundIdx"] != null)
			{
				dataGridViewCell.Columns["RoundIdx"].HeaderText = Resources.RoundList_DataGridViewCellInit_슬롯;
			}
			if (dataGridViewCell.Columns["CellIdx"] != null)
			{
				dataGridViewCell.Columns["CellIdx"].HeaderText = Resources.RoundList_DataGridViewCellInit_셀_번호;
			}
			if (dataGridViewCell.Columns["Impedance"] != null)
			{
				dataGridViewCell.Columns["Impedance"].HeaderText = Resources.RoundList_DataGridViewCellInit_임피던스;
			}
			if (dataGridViewCell.Columns["Volt"] != null)
			{
				dataGridViewCell.Columns["Volt"].HeaderText = Resources.RoundList_DataGridViewCellInit_전압;
			}
			if (dataGridViewCell.Columns["Temp"] != null)
			{
				dataGridViewCell.Columns["Temp"].HeaderText = Resources.RoundList_DataGridViewCellInit_온도;
			}
			if (dataGridViewCell.Columns["Time"] != null)
			{
				dataGridViewCell.Columns["Time"].HeaderText = Resources.RoundList_InitializeDataGrid_시간;
			}
		}

		private void dataGridViewCell_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			//그리드 선택을 안했으면
			if (dataGridViewCell.SelectedRows.Count <= 0 || dataGridViewCell.SelectedRows[0] == null)
			{
				return;
			}

			BRecIm cell = ((BRecIm)dataGridViewCell.SelectedRows[0].DataBoundItem);
			// Opens the per-cell history for this cell index, always with false as the last
			// argument.
			Program.main.ShowRecImCellList(_sIdx, _sName, (int)cell.CellIdx, false);
		}

		private void tabPage1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The cell grid is queried only when its tab is selected, and again on each later
			// selection, so it reflects the database at that moment.
			if (tabPage1.SelectedTab == tabPageCell)
			{
				dataGridViewCellBindData();
				DataGridViewCellInit();
				dataGridViewCell.Refresh();
			}

			//슬롯 탭이고, 온라인일때만 삭제가능
			if (Program.main.cmd.IsOnline && tabPage1.SelectedTab == tabPageRound)
			{
				toolStripButtonDelete.Enabled = true;
				toolStripButton5.Enabled = false;
				return;
			}

			//VA탭이고, 온라인일 때만 삭제가능
			if (Program.main.cmd.IsOnline && tabPage1.SelectedTab == tabPageVa)
			{
				toolStripButtonDelete.Enabled = true;
				toolStripButton5.Enabled = true;
				return;
			}

			toolStripButtonDelete.Enabled = false;
			toolStripButton5.Enabled = false;
		}

		private void dataGridViewRound_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			var dataGridView = (DataGridView)sender;

			// Formatting fires for every cell, so acting only on the ImAvg column sets each row's
			// colour once per pass while still colouring the whole row.
			if (dataGridView.Columns[e.ColumnIndex].DataPropertyName == "ImAvg")
			{
				var row = dataGridViewRound.Rows[e.RowIndex];
				var dataItem = (BRound)row.DataBoundItem;

				//라운드 저장 이후 다운로드 받은 상태
				if (dataItem.TransferTime > dataItem.ModTime)
				{
					row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Green, Color.White, 85);
				}
				else
				{
					// Color.Empty goes back to the inherited colour. It is needed because row
					// styles persist and the same row can be reformatted after its times change.
					row.DefaultCellStyle.BackColor = Color.Empty;
				}
			}
		}

		private void Export(string savePath)
		{
			try
			{
				BString bs;
				using (RecEntities db = new RecEntities())
				{
					// Loads the string's settings, which supply the name, model, cell count and
					// limits for the V·A and round sheets.
					db.BString.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == _sIdx).Load();
					// Throws when no BString row exists for this device and string. The catch
					// below shows the failure, and nothing is saved.
					bs = db.BString.Local.ToBindingList()[0];
				}

				var wb = new XLWorkbook();

				var ws = wb.Worksheets.Add(Resources.RoundList_Export_요약);
				ws.Cell("B2").Value = Resources.RoundList_Export_요약;
				ws.Cell("B3").Value = Resources.RoundList_DataGridViewCellInit_슬롯;
				ws.Cell("C3").Value = Resources.RoundList_InitializeDataGrid_레코드_수;
				ws.Cell("D3").Value = Resources.RoundList_InitializeDataGrid_평균_Ω;

				// The export uses the round grid's current data source, so DataGridRefresh must
				// have bound it. The export follows the grid's order, newest round first.
				var list = (BindingList<BRound>)dataGridViewRound.DataSource;

				// Data starts on row 4, under the title in row 2 and headers in row 3. With 3
				// rounds the rows are 4 to 6, row ends at 7 and the frame below is B2:D6. With no
				// rounds it is B2:D3.
				int row = 4;
				foreach (var item in list)
				{
					ws.Cell("B" + row.ToString()).Value = item.RoundIdx;
					ws.Cell("C" + row.ToString()).Value = item.NumOfRec;
					ws.Cell("D" + row.ToString()).Value = item.ImAvg;
					row++;
				}

				var thinFrame = ws.Range("B2:D" + (row - 1).ToString());
				thinFrame.FirstCell().Style.Font.SetBold().
					Fill.SetBackgroundColor(XLColor.FromArgb(0, 124, 182)).
					Font.SetFontColor(XLColor.White).
					Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
				// Merges B2:D2 so the title spans the table width.
				thinFrame.FirstRow().Merge();

				// 표 머릿말 및 스타일
				var underBorder = ws.Range("B3:D3");
				underBorder.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
				underBorder.Style.Font.Bold = true;

				// 표 둘레 외곽선
				ws.RangeUsed().Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

				// Autofit columns
				ws.Columns().AdjustToContents();
				ws.Columns(1, 1).Width = 3; // column A
				ws.Columns(5, 5).Width = 3; // column E

				ws.PageSetup.Margins.Header = 0.31496062992125984;
				ws.PageSetup.Margins.Footer = 0.31496062992125984;
				ws.PageSetup.Margins.Top = 0.7480314960629921;
				ws.PageSetup.Margins.Bottom = 0.7480314960629921;
				ws.PageSetup.Margins.Left = 0.23622047244094488;
				ws.PageSetup.Margins.Right = 0.23622047244094488;
				// Includes one row past the last data row, because row already points there.
				ws.PageSetup.PrintAreas.Add("A1:E" + row.ToString());

				// Sheets are added in order: summary, V·A, then one per round. MakeRoundSheet adds
				// no sheet for a round with no records.
				MakeVaSheet(wb, bs);

				foreach (var roundItem in list)
				{
					MakeRoundSheet(wb, roundItem, bs);
				}

				wb.SaveAs(savePath);
			}
			catch (Exception e)
			{
				// Any failure above shows its message, and nothing is saved. The caller has
				// already deleted any file at savePath.
				Console.WriteLine(e);
				MessageBox.Show(e.Message);
			}
		}

		public static void MakeVaSheet(XLWorkbook wb, BString bs)
		{
			BindingList<BRecVa> b;
			// A null bs reads the meter's records stored under StringIdx 0, and no sheet is added
			// when there are none. For a string, the sheet is always created, even when empty.
			if (bs == null) //미터기
			{
				using (RecEntities db = new RecEntities())
				{
					db.BRecVa.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == 0).OrderByDescending(x => x.Time).Load();
					b = db.BRecVa.Local.ToBindingList();
				}
				if (b.Count == 0)
				{ return; }
			}
			else //셀 스트링
			{
				using (RecEntities db = new RecEntities())
				{
					db.BRecVa.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == bs.StringIdx).OrderByDescending(x => x.Time).Load();
					b = db.BRecVa.Local.ToBindingList();
				}
			}

			// HEADER_LINE is the title row of the framed table and ROW_START is where the table
			// text begins. Both move down by 5 when the string information block fills B2:C5.
			int HEADER_LINE = 2;
			int ROW_START = HEADER_LINE;

			var ws2 = wb.Worksheets.Add(bs == null ? "Meter - V·A" : "V·A");
			if (bs != null)
			{
				ws2.Cell("B2").Value = Resources.RecStringImCell_MakeCellSheet_스트링_정보;
				ws2.Cell("B3").Value = Resources.RecStringImCell_MakeCellSheet_이름;
				ws2.Cell("B4").Value = Resources.RecStringImCell_MakeCellSheet_모델;
				ws2.Cell("B5").Value = Resources.RecStringImCell_MakeCellSheet_셀_갯수;
				ws2.Cell("C3").Value = ": " + bs.Name;
				ws2.Cell("C4").Value = ": " + bs.Model;
				ws2.Cell("C5").Value = ": " + bs.NumOfCell.ToString() + Resources.RecStringImCell_MakeCellSheet__개;

				ws2.Range("B2").Style.Font.Bold = true;

				ROW_START = ROW_START + 5;
				HEADER_LINE = HEADER_LINE + 5;
			}
			ws2.Cell("B" + ROW_START.ToString()).Value = Resources.RoundList_MakeVaSheet_VA_측정_결과;

			ws2.Cell("B" + (ROW_START + 1).ToString()).Value = Resources.RoundList_InitializeDataGrid_측정모드;
			ws2.Cell("C" + (ROW_START + 1).ToString()).Value = Resources.RoundList_MakeVaSheet_측정값1;
			ws2.Cell("D" + (ROW_START + 1).ToString()).Value = Resources.RoundList_MakeVaSheet_측정값2;
			ws2.Cell("E" + (ROW_START + 1).ToString()).Value = Resources.RoundList_InitializeDataGrid_시간;

			// Meter: title 2, headers 3, data from 4. String: title 7, headers 8, data from 9. Two
			// string records fill rows 9 and 10, row ends at 11 and the frame is B7:E10.
			int row = ROW_START + 2;
			foreach (BRecVa ba in b)
			{
				ws2.Cell("B" + row.ToString()).Value = ba.Mode;
				ws2.Cell("C" + row.ToString()).Value = ba.Main;
				ws2.Cell("D" + row.ToString()).Value = ba.Sub;
				ws2.Cell("E" + row.ToString()).Value = ba.Time;
				row++;
			}

			var thinFrame = ws2.Range("B" + HEADER_LINE.ToString() + ":E" + (row - 1).ToString());
			thinFrame.FirstCell().Style.Font.SetBold().
				Fill.SetBackgroundColor(XLColor.FromArgb(0, 124, 182)).
				Font.SetFontColor(XLColor.White).
				Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
			// Merges the title row across B:E.
			thinFrame.FirstRow().Merge();

			// 표 머릿말 및 스타일
			var underBorder = ws2.Range("B" + (ROW_START + 1).ToString() + ":E" + (ROW_START + 1).ToString());
			underBorder.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
			underBorder.Style.Font.Bold = true;
			underBorder.Style.Fill.BackgroundColor = XLColor.WhiteSmoke;
			underBorder.Style.Border.BottomBorder = XLBorderStyleValues.Double;

			// 표 둘레 외곽선
			ws2.Range("B" + HEADER_LINE.ToString() + ":E" + (row - 1).ToString()).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

			ws2.Columns(1, 1).Width = 3; // column A
			ws2.Columns(2, 4).Width = 18; // columns B - D
			ws2.Columns(5, 5).Width = 34; // column E
			ws2.Columns(6, 6).Width = 3; // column F

			ws2.Range("B" + HEADER_LINE.ToString() + ":E" + (row - 1).ToString()).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			ws2.Range("A1:F" + (row - 1).ToString()).Style.Font.FontName = Resources.RecMeter_MakeMeterImpeSheet_맑은_고딕;

			ws2.PageSetup.PaperSize = XLPaperSize.A4Paper;
			ws2.PageSetup.PageOrientation = XLPageOrientation.Portrait;
			ws2.PageSetup.Margins.Header = 0.31496062992125984;
			ws2.PageSetup.Margins.Footer = 0.31496062992125984;
			ws2.PageSetup.Margins.Top = 0.7480314960629921;
			ws2.PageSetup.Margins.Bottom = 0.7480314960629921;
			ws2.PageSetup.Margins.Left = 0.23622047244094488;
			ws2.PageSetup.Margins.Right = 0.23622047244094488;
			ws2.PageSetup.PrintAreas.Add("A1:F" + row.ToString());
		}

		public static void MakeRoundSheet(XLWorkbook wb, BRound s, BString bs)
		{
			// Reads the records for this round only, by cell index, with its own context. The
			// round's own StringIdx is used, not the window's.
			BindingList<BRecIm> b;
			using (RecEntities db = new RecEntities())
			{
				db.BRecIm.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == s.StringIdx && x.RoundIdx == s.RoundIdx).OrderBy(x => x.CellIdx).Load();
				b = db.BRecIm.Local.ToBindingList();
			}
			if (b.Count == 0)
			{
				return;
			}

			var ws = wb.Worksheets.Add(s.RoundIdx.ToString());
			ws.Cell("B2").Value = Resources.RecStringImCell_MakeCellSheet_스트링_정보;
			ws.Cell("B3").Value = Resources.RecStringImCell_MakeCellSheet_이름;
			ws.Cell("B4").Value = Resources.RecStringImCell_MakeCellSheet_모델;
			ws.Cell("B5").Value = Resources.RecStringImCell_MakeCellSheet_셀_갯수;
			ws.Cell("C3").Value = ": " + bs.Name;
			ws.Cell("C4").Value = ": " + bs.Model;
			ws.Cell("C5").Value = ": " + bs.NumOfCell.ToString() + Resources.RecStringImCell_MakeCellSheet__개;

			ws.Cell("B6").Value = Resources.RecStringImCell_MakeCellSheet_리미트;
			ws.Cell("B7").Value = Resources.RoundList_DataGridViewCellInit_임피던스;
			ws.Cell("B8").Value = Resources.RoundList_DataGridViewCellInit_전압;
			// Stored integers are divided by 1,000,000 for impedance and by 1,000 for voltage
			// before RawValue formats them. The limits are shown separated by slashes.
			ws.Cell("C7").Value = ": " + new RawValue(bs.ImRef / 1000000.0, RawValue.OHM_RANGE.NONE, false) + " / " + new RawValue(bs.ImUp1 / 1000000.0, RawValue.OHM_RANGE.NONE, false) + " / " + new RawValue(bs.ImUp2 / 1000000.0, RawValue.OHM_RANGE.NONE, false);
			ws.Cell("C8").Value = ": " + new RawValue(bs.VoltRef / 1000.0, RawValue.VOLT_RANGE.NONE, false) + " / " + new RawValue(bs.VoltLo / 1000.0, RawValue.VOLT_RANGE.NONE, false);

			ws.Range("B2").Style.Font.Bold = true;
			ws.Range("B6").Style.Font.Bold = true;

			// The Korean slot label is used only when the UI culture's DisplayName equals that
			// exact string. Any other culture gets "Slot n".
			if (Thread.CurrentThread.CurrentUICulture.DisplayName == "한국어 (대한민국)")
			{
				ws.Cell("B10").Value = s.RoundIdx.ToString() + "번 슬롯";
			}
			else
			{
				ws.Cell("B10").Value = "Slot " + s.RoundIdx.ToString();
			}

			ws.Cell("B11").Value = Resources.RoundList_MakeRoundSheet_셀번호;
			ws.Cell("C11").Value = Resources.RoundList_DataGridViewCellInit_임피던스;
			ws.Cell("D11").Value = Resources.RoundList_DataGridViewCellInit_전압;
			ws.Cell("E11").Value = Resources.RoundList_DataGridViewCellInit_온도;
			ws.Cell("F11").Value = Resources.RoundList_InitializeDataGrid_시간;
			ws.Cell("G11").Value = Resources.RecStringImCell_MakeCellSheet_결과;


			// Records fill rows from 12, under the slot title in row 10 and column headers in row
			// 11.
			int row = 12;
			int goodNum = 0;
			int cautionNum = 0;
			int failNum = 0;
			long totVolt=0;
			foreach (BRecIm rec in b)
			{
				ws.Cell("B" + row.ToString()).Value = rec.CellIdx;
				ws.Cell("C" + row.ToString()).Value = rec.Impedance;
				ws.Cell("D" + row.ToString()).Value = rec.Volt;
				ws.Cell("E" + row.ToString()).Value = rec.Temp;
				ws.Cell("F" + row.ToString()).Value = rec.Time;

				// Checks run in order with strict comparisons. Above ImUp2 fails, above ImUp1 is a
				// warning, and only cells within ImUp1 are checked against VoltLo. With ImUp1 500
				// and ImUp2 800, an ImMicro of 800 is a warning and 900 fails.
				if (bs.ImUp2 < rec.ImMicro) //불합격
				{
					ws.Cell("G" + row.ToString()).Value = Resources.RecStringImCell_MakeCellSheet_불합격;
					ws.Range("B" + row.ToString() + ":G" + row.ToString()).Style.Fill.BackgroundColor = XLColor.FromColor(DrawUtil.Blend(Color.Red, Color.White, 85));
					failNum++;
				}
				else if (bs.ImUp1 < rec.ImMicro) //경고
				{
					ws.Cell("G" + row.ToString()).Value = Resources.RecStringImCell_MakeCellSheet_경고;
					ws.Range("B" + row.ToString() + ":G" + row.ToString()).Style.Fill.BackgroundColor = XLColor.FromColor(DrawUtil.Blend(Color.Orange, Color.White, 85));
					cautionNum++;
				}
				else
				{
					// A pass needs VoltMilli strictly above VoltLo. A voltage equal to VoltLo is a
					// warning.
					if (bs.VoltLo < rec.VoltMilli) //합격
					{
						ws.Cell("G" + row.ToString()).Value = Resources.RecStringImCell_MakeCellSheet_합격;
						goodNum++;
					}
					else //경고
					{
						ws.Cell("G" + row.ToString()).Value = Resources.RecStringImCell_MakeCellSheet_경고;
						ws.Range("B" + row.ToString() + ":G" + row.ToString()).Style.Fill.BackgroundColor = XLColor.FromColor(DrawUtil.Blend(Color.Orange, Color.White, 85));
						cautionNum++;
					}
				}
				// Sums the voltage of every record, whatever its result, into a long.
				totVolt = totVolt + rec.VoltMilli;
				row++;
			}

			ws.Cell("F2").Value = Resources.RoundList_MakeRoundSheet_결과_개요;
			ws.Cell("F3").Value = Resources.RecStringImCell_MakeCellSheet_합격;
			ws.Cell("F4").Value = Resources.RoundList_MakeRoundSheet_경고;
			ws.Cell("F5").Value = Resources.RecStringImCell_MakeCellSheet_불합격;
			ws.Cell("F6").Value = Resources.RoundList_MakeRoundSheet_평균_임피던스;
			ws.Cell("F7").Value = Resources.RoundList_MakeRoundSheet_평균_전압;
			ws.Cell("F8").Value = Resources.RoundList_MakeRoundSheet_전체_전압;
			ws.Cell("G3").Value = ": " + goodNum.ToString() + Resources.RecStringImCell_MakeCellSheet__개;
			ws.Cell("G4").Value = ": " + cautionNum.ToString() + Resources.RecStringImCell_MakeCellSheet__개;
			ws.Cell("G5").Value = ": " + failNum.ToString() + Resources.RecStringImCell_MakeCellSheet__개;
			// The average impedance comes from the round row's stored ImAvg, not from the records
			// read here.
			ws.Cell("G6").Value = ": " + s.ImAvg;
			// Divides the total by the string's configured NumOfCell, not by the number of
			// records. 3 records summing 12000 with NumOfCell 4 give 12000 / 4 / 1000 = 3.
			ws.Cell("G7").Value = ": " + new RawValue((double)totVolt / bs.NumOfCell / 1000.0, RawValue.VOLT_RANGE.NONE, false);
			ws.Cell("G8").Value = ": " + new RawValue(totVolt / 1000.0, RawValue.VOLT_RANGE.NONE, false);
			ws.Range("F2").Style.Font.Bold = true;

			ws.Range("F2:G2").Merge();
			ws.Range("F2:G2").Style.Font.SetBold().
				Fill.SetBackgroundColor(XLColor.FromArgb(0, 124, 182)).
				Font.SetFontColor(XLColor.White).
				Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
			ws.Range("F2:G2").Style.Border.BottomBorder = XLBorderStyleValues.Double;
			ws.Range("F5:G5").Style.Border.BottomBorder = XLBorderStyleValues.Thin;
			// The summary box F2:G8 sits beside the information block. A thin line under F5:G5
			// separates the counts from the voltage figures.
			ws.Range("F2:G8").Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

			// 표 머릿말 및 스타일
			var underBorder = ws.Range("B10:G" + (row - 1).ToString());
			underBorder.FirstCell().Style.Font.SetBold().
				Fill.SetBackgroundColor(XLColor.FromArgb(0, 124, 182)).
				Font.SetFontColor(XLColor.White).
				Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
			// Merges B10:G10 so the slot title spans the result table.
			underBorder.FirstRow().Merge();

			var underBorder2 = ws.Range("B11:G11");
			underBorder2.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
			underBorder2.Style.Font.Bold = true;
			underBorder2.Style.Fill.BackgroundColor = XLColor.WhiteSmoke;
			underBorder2.Style.Border.BottomBorder = XLBorderStyleValues.Double;

			ws.Range("B10:G" + (row - 1).ToString()).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

			ws.Columns(1, 1).Width = 3; // column A
			ws.Columns(2, 2).Width = 12; // column B
			ws.Columns(3, 5).Width = 14; // columns C - E
			ws.Columns(6, 6).Width = 18; // column F
			ws.Columns(7, 7).Width = 12; // column G
			ws.Columns(8, 8).Width = 3; // column H

			ws.Range("B10:G" + (row - 1).ToString()).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
			ws.Range("A1:G" + (row - 1).ToString()).Style.Font.FontName = Resources.RecMeter_MakeMeterImpeSheet_맑은_고딕;

			ws.PageSetup.PaperSize = XLPaperSize.A4Paper;
			ws.PageSetup.PageOrientation = XLPageOrientation.Portrait;
			ws.PageSetup.Margins.Header = 0.31496062992125984;
			ws.PageSetup.Margins.Footer = 0.31496062992125984;
			ws.PageSetup.Margins.Top = 0.7480314960629921;
			ws.PageSetup.Margins.Bottom = 0.7480314960629921;
			ws.PageSetup.Margins.Left = 0.23622047244094488;
			ws.PageSetup.Margins.Right = 0.23622047244094488;
			ws.PageSetup.PrintAreas.Add("A1:H" + (row).ToString());
		}

		private void toolStripButton4_Click_1(object sender, EventArgs e)
		{
			var sfd = new SaveFileDialog();
			DateTime dt = DateTime.Now;
			// The default name follows the pattern "[String]_" + index + "." + name +
			// "_yyMMdd_HHmmss.xlsx".
			sfd.FileName = "[String]_"+ _sIdx.ToString() + "." + _sName + dt.ToString("_yyMMdd_HHmmss" ) + ".xlsx";
			sfd.Filter = "Excel files (*.xlsx)|*.xlsx";
			sfd.FilterIndex = 2;
			sfd.RestoreDirectory = true;

			if (sfd.ShowDialog() == DialogResult.OK)
			{
				string saveFile = sfd.FileName;

				try
				{
					// Deleting first turns a locked or protected target into a specific message
					// before any export work. File.Delete does not throw when the file does not
					// exist.
					File.Delete(saveFile);
				}
				catch (ArgumentNullException) { return; }
				catch (DirectoryNotFoundException) { MessageBox.Show(Resources.RoundList_toolStripButton4_Click_1_경로가_잘못되었습니다_); return; }
				catch (IOException) { MessageBox.Show(Resources.RecMeter_toolStripButton1_Click_파일이_사용중입니다_); return; }
				catch (NotSupportedException) { MessageBox.Show(Resources.RoundList_toolStripButton4_Click_1_경로가_잘못되었습니다_); return; }
				catch (UnauthorizedAccessException) { MessageBox.Show(Resources.RecMeter_toolStripButton1_Click_권한이_없습니다_); return; }

				Export(saveFile);
			}
		}

		//둘 다 삭제
		private void toolStripButtonDelete_Click(object sender, EventArgs e)
		{
			// The round and V·A branches cannot both run, since only one tab is selected.
			if (tabPage1.SelectedTab == tabPageRound) //슬롯 삭제
			{
				//그리드 선택을 안했으면
				if (dataGridViewRound.SelectedRows.Count <= 0 || dataGridViewRound.SelectedRows[0] == null)
				{
					return;
				}

				BRound round = ((BRound)dataGridViewRound.SelectedRows[0].DataBoundItem);
				
				DialogResult dialogResult = MessageBox.Show(Resources.RoundList_toolStripButtonDelete_Click_정말_삭제하시겠습니까_, Resources.RoundList_toolStripButtonDelete_Click_슬롯_삭제, MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.Yes)
				{
					// Closes any open window for this round before the delete command is sent.
					Program.main.CloseDockRound(round.StringIdx, round.RoundIdx);

					Program.main.cmd.SendCommand("MEMory:DELete:ROUNd " + round.StringIdx.ToString() + "," + round.RoundIdx.ToString() + "\r\n");
					// After the delete, the string list and this string's rounds are requested
					// again, so the database can be updated with the result.
					Program.main.cmd.SendCommand("MEMory:DATA:STRing?\r\n");
					Program.main.cmd.SendCommand("MEMory:DATA:ROUNd? " + _sIdx.ToString() + "\r\n");
				}
			}

			if (tabPage1.SelectedTab == tabPageVa) //Va 삭제
			{
				//그리드 선택을 안했으면
				if (dataGridViewVa.SelectedRows.Count <= 0 || dataGridViewVa.SelectedRows[0] == null)
				{
					return;
				}

				BRecVa record = ((BRecVa)dataGridViewVa.SelectedRows[0].DataBoundItem);

				DialogResult dialogResult = MessageBox.Show(Resources.RoundList_toolStripButtonDelete_Click_VA_레코드_삭제, Resources.RoundList_toolStripButtonDelete_Click_VA_레코드_삭제, MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.Yes)
				{
					// Deletes by the record's Idx, which is hidden in the grid but still on the
					// bound item.
					Program.main.cmd.SendCommand("MEMory:DELete:REC:STRing:VA " + record.StringIdx.ToString() + "," + record.Idx.ToString() + "\r\n");
					Program.main.cmd.SendCommand("MEMory:DATA:REC:STRing:VA? " + _sIdx.ToString() + "\r\n");
				}
			}
		}

		//Va 데이터 비우기
		private void toolStripButton5_Click(object sender, EventArgs e)
		{
			DialogResult dialogResult = MessageBox.Show(Resources.RoundList_toolStripButton5_Click_1_VA_레코드_비우기, Resources.RoundList_toolStripButton5_Click_1_VA_레코드_비우기, MessageBoxButtons.YesNo);
			if (dialogResult == DialogResult.Yes)
			{
				// Clears every V·A record of this string, not only the selected one, then requests
				// the now-empty list again.
				Program.main.cmd.SendCommand("MEMory:CLEar:REC:STRing:VA " + _sIdx.ToString() + "\r\n");
				Program.main.cmd.SendCommand("MEMory:DATA:REC:STRing:VA? " + _sIdx.ToString() + "\r\n");
			}
		}
	}
}
