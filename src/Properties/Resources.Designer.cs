namespace belratec.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("belratec.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string Close => ResourceManager.GetString("Close", resourceCulture);

        internal static string ConnectDock_ConnDev_Failed_to_connect_ => ResourceManager.GetString("ConnectDock_ConnDev_Failed_to_connect_", resourceCulture);

        internal static string ConnectDock_toolStripButton7_Click_ => ResourceManager.GetString("ConnectDock_toolStripButton7_Click_", resourceCulture);

        internal static string ConnectDock_toolStripButton7_Click_캐시_삭제 => ResourceManager.GetString("ConnectDock_toolStripButton7_Click_캐시_삭제", resourceCulture);

        internal static string Disconnect => ResourceManager.GetString("Disconnect", resourceCulture);

        internal static string RecMeter_InitializeDataGridIm_시간 => ResourceManager.GetString("RecMeter_InitializeDataGridIm_시간", resourceCulture);

        internal static string RecMeter_InitializeDataGridIm_온도 => ResourceManager.GetString("RecMeter_InitializeDataGridIm_온도", resourceCulture);

        internal static string RecMeter_InitializeDataGridIm_임피던스 => ResourceManager.GetString("RecMeter_InitializeDataGridIm_임피던스", resourceCulture);

        internal static string RecMeter_InitializeDataGridIm_전압 => ResourceManager.GetString("RecMeter_InitializeDataGridIm_전압", resourceCulture);

        internal static string RecMeter_InitializeDataGridVa_측정값_1 => ResourceManager.GetString("RecMeter_InitializeDataGridVa_측정값_1", resourceCulture);

        internal static string RecMeter_InitializeDataGridVa_측정값_2 => ResourceManager.GetString("RecMeter_InitializeDataGridVa_측정값_2", resourceCulture);

        internal static string RecMeter_InitializeDataGridVa_측정모드 => ResourceManager.GetString("RecMeter_InitializeDataGridVa_측정모드", resourceCulture);

        internal static string RecMeter_MakeMeterImpeSheet_Meter_Impedance => ResourceManager.GetString("RecMeter_MakeMeterImpeSheet_Meter_Impedance", resourceCulture);

        internal static string RecMeter_MakeMeterImpeSheet_맑은_고딕 => ResourceManager.GetString("RecMeter_MakeMeterImpeSheet_맑은_고딕", resourceCulture);

        internal static string RecMeter_MakeMeterImpeSheet_측정_결과 => ResourceManager.GetString("RecMeter_MakeMeterImpeSheet_측정_결과", resourceCulture);

        internal static string RecMeter_toolStripButton1_Click_경로가_잘못되었습니다_ => ResourceManager.GetString("RecMeter_toolStripButton1_Click_경로가_잘못되었습니다_", resourceCulture);

        internal static string RecMeter_toolStripButton1_Click_권한이_없습니다_ => ResourceManager.GetString("RecMeter_toolStripButton1_Click_권한이_없습니다_", resourceCulture);

        internal static string RecMeter_toolStripButton1_Click_파일이_사용중입니다_ => ResourceManager.GetString("RecMeter_toolStripButton1_Click_파일이_사용중입니다_", resourceCulture);

        internal static string RecMeter_toolStripButton3_Click_meter_va_del_all => ResourceManager.GetString("RecMeter_toolStripButton3_Click_meter_va_del_all", resourceCulture);

        internal static string RecMeter_toolStripButton5_Click_meter_impe_all_del => ResourceManager.GetString("RecMeter_toolStripButton5_Click_meter_impe_all_del", resourceCulture);

        internal static string RecMeter_toolStripButtonDelete_Click_Rec_Del => ResourceManager.GetString("RecMeter_toolStripButtonDelete_Click_Rec_Del", resourceCulture);

        internal static string RecMeter_toolStripButtonDelete_Click_레코드_삭제 => ResourceManager.GetString("RecMeter_toolStripButtonDelete_Click_레코드_삭제", resourceCulture);

        internal static string RecStringImCell_InitializeDataGrid_시간 => ResourceManager.GetString("RecStringImCell_InitializeDataGrid_시간", resourceCulture);

        internal static string RecStringImCell_InitializeDataGrid_온도 => ResourceManager.GetString("RecStringImCell_InitializeDataGrid_온도", resourceCulture);

        internal static string RecStringImCell_InitializeDataGrid_임피던스 => ResourceManager.GetString("RecStringImCell_InitializeDataGrid_임피던스", resourceCulture);

        internal static string RecStringImCell_InitializeDataGrid_전압 => ResourceManager.GetString("RecStringImCell_InitializeDataGrid_전압", resourceCulture);

        internal static string RecStringImCell_InitializeDataGrid_회차 => ResourceManager.GetString("RecStringImCell_InitializeDataGrid_회차", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet__개 => ResourceManager.GetString("RecStringImCell_MakeCellSheet__개", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_결과 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_결과", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_경고 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_경고", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_리미트 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_리미트", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_모델 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_모델", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_번_셀 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_번_셀", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_불합격 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_불합격", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_셀_갯수 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_셀_갯수", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_스트링_정보 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_스트링_정보", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_슬롯 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_슬롯", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_이름 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_이름", resourceCulture);

        internal static string RecStringImCell_MakeCellSheet_합격 => ResourceManager.GetString("RecStringImCell_MakeCellSheet_합격", resourceCulture);

        internal static string RecStringImCell_toolStripButton4_Click_경로가_잘못되었습니다_ => ResourceManager.GetString("RecStringImCell_toolStripButton4_Click_경로가_잘못되었습니다_", resourceCulture);

        internal static string RecStringImCell_toolStripButton4_Click_권한이_없습니다_ => ResourceManager.GetString("RecStringImCell_toolStripButton4_Click_권한이_없습니다_", resourceCulture);

        internal static string RecStringImCell_toolStripButton4_Click_파일이_사용중입니다_ => ResourceManager.GetString("RecStringImCell_toolStripButton4_Click_파일이_사용중입니다_", resourceCulture);

        internal static string RecStringIm_InitializeDataGrid_셀_번호 => ResourceManager.GetString("RecStringIm_InitializeDataGrid_셀_번호", resourceCulture);

        internal static string RecStringIm_InitializeDataGrid_시간 => ResourceManager.GetString("RecStringIm_InitializeDataGrid_시간", resourceCulture);

        internal static string RecStringIm_InitializeDataGrid_온도 => ResourceManager.GetString("RecStringIm_InitializeDataGrid_온도", resourceCulture);

        internal static string RecStringIm_InitializeDataGrid_임피던스 => ResourceManager.GetString("RecStringIm_InitializeDataGrid_임피던스", resourceCulture);

        internal static string RecStringIm_InitializeDataGrid_전압 => ResourceManager.GetString("RecStringIm_InitializeDataGrid_전압", resourceCulture);

        internal static string RecStringIm_ReportRefresh_Comment => ResourceManager.GetString("RecStringIm_ReportRefresh_Comment", resourceCulture);

        internal static string RecStringIm_toolStripButton4_Click_경로가_잘못되었습니다_ => ResourceManager.GetString("RecStringIm_toolStripButton4_Click_경로가_잘못되었습니다_", resourceCulture);

        internal static string RecStringIm_toolStripButton4_Click_권한이_없습니다_ => ResourceManager.GetString("RecStringIm_toolStripButton4_Click_권한이_없습니다_", resourceCulture);

        internal static string RecStringIm_toolStripButton4_Click_파일이_사용중입니다_ => ResourceManager.GetString("RecStringIm_toolStripButton4_Click_파일이_사용중입니다_", resourceCulture);

        internal static string RecStringIm_toolStripButtonDelete_Click_레코드_삭제 => ResourceManager.GetString("RecStringIm_toolStripButtonDelete_Click_레코드_삭제", resourceCulture);

        internal static string RoundList_DataGridViewCellInit_셀_번호 => ResourceManager.GetString("RoundList_DataGridViewCellInit_셀_번호", resourceCulture);

        internal static string RoundList_DataGridViewCellInit_슬롯 => ResourceManager.GetString("RoundList_DataGridViewCellInit_슬롯", resourceCulture);

        internal static string RoundList_DataGridViewCellInit_온도 => ResourceManager.GetString("RoundList_DataGridViewCellInit_온도", resourceCulture);

        internal static string RoundList_DataGridViewCellInit_임피던스 => ResourceManager.GetString("RoundList_DataGridViewCellInit_임피던스", resourceCulture);

        internal static string RoundList_DataGridViewCellInit_전압 => ResourceManager.GetString("RoundList_DataGridViewCellInit_전압", resourceCulture);

        internal static string RoundList_Export_요약 => ResourceManager.GetString("RoundList_Export_요약", resourceCulture);

        internal static string RoundList_InitializeDataGrid_레코드_수 => ResourceManager.GetString("RoundList_InitializeDataGrid_레코드_수", resourceCulture);

        internal static string RoundList_InitializeDataGrid_수정시간 => ResourceManager.GetString("RoundList_InitializeDataGrid_수정시간", resourceCulture);

        internal static string RoundList_InitializeDataGrid_시간 => ResourceManager.GetString("RoundList_InitializeDataGrid_시간", resourceCulture);

        internal static string RoundList_InitializeDataGrid_전송시간 => ResourceManager.GetString("RoundList_InitializeDataGrid_전송시간", resourceCulture);

        internal static string RoundList_InitializeDataGrid_측정값_1 => ResourceManager.GetString("RoundList_InitializeDataGrid_측정값_1", resourceCulture);

        internal static string RoundList_InitializeDataGrid_측정값_2 => ResourceManager.GetString("RoundList_InitializeDataGrid_측정값_2", resourceCulture);

        internal static string RoundList_InitializeDataGrid_측정모드 => ResourceManager.GetString("RoundList_InitializeDataGrid_측정모드", resourceCulture);

        internal static string RoundList_InitializeDataGrid_평균_Ω => ResourceManager.GetString("RoundList_InitializeDataGrid_평균_Ω", resourceCulture);

        internal static string RoundList_MakeRoundSheet_결과_개요 => ResourceManager.GetString("RoundList_MakeRoundSheet_결과_개요", resourceCulture);

        internal static string RoundList_MakeRoundSheet_경고 => ResourceManager.GetString("RoundList_MakeRoundSheet_경고", resourceCulture);

        internal static string RoundList_MakeRoundSheet_셀번호 => ResourceManager.GetString("RoundList_MakeRoundSheet_셀번호", resourceCulture);

        internal static string RoundList_MakeRoundSheet_전체_전압 => ResourceManager.GetString("RoundList_MakeRoundSheet_전체_전압", resourceCulture);

        internal static string RoundList_MakeRoundSheet_평균_임피던스 => ResourceManager.GetString("RoundList_MakeRoundSheet_평균_임피던스", resourceCulture);

        internal static string RoundList_MakeRoundSheet_평균_전압 => ResourceManager.GetString("RoundList_MakeRoundSheet_평균_전압", resourceCulture);

        internal static string RoundList_MakeVaSheet_VA_측정_결과 => ResourceManager.GetString("RoundList_MakeVaSheet_VA_측정_결과", resourceCulture);

        internal static string RoundList_MakeVaSheet_측정값1 => ResourceManager.GetString("RoundList_MakeVaSheet_측정값1", resourceCulture);

        internal static string RoundList_MakeVaSheet_측정값2 => ResourceManager.GetString("RoundList_MakeVaSheet_측정값2", resourceCulture);

        internal static string RoundList_toolStripButton4_Click_1_경로가_잘못되었습니다_ => ResourceManager.GetString("RoundList_toolStripButton4_Click_1_경로가_잘못되었습니다_", resourceCulture);

        internal static string RoundList_toolStripButton5_Click_1_VA_레코드_비우기 => ResourceManager.GetString("RoundList_toolStripButton5_Click_1_VA_레코드_비우기", resourceCulture);

        internal static string RoundList_toolStripButton6_Click_캐시된_데이터가_없습니다_ => ResourceManager.GetString("RoundList_toolStripButton6_Click_캐시된_데이터가_없습니다_", resourceCulture);

        internal static string RoundList_toolStripButtonDelete_Click_VA_레코드_삭제 => ResourceManager.GetString("RoundList_toolStripButtonDelete_Click_VA_레코드_삭제", resourceCulture);

        internal static string RoundList_toolStripButtonDelete_Click_슬롯_삭제 => ResourceManager.GetString("RoundList_toolStripButtonDelete_Click_슬롯_삭제", resourceCulture);

        internal static string RoundList_toolStripButtonDelete_Click_정말_삭제하시겠습니까_ => ResourceManager.GetString("RoundList_toolStripButtonDelete_Click_정말_삭제하시겠습니까_", resourceCulture);

        internal static string StringEdit_button1_Click_초기_임피던스_값이_잘못되었습니다_ => ResourceManager.GetString("StringEdit_button1_Click_초기_임피던스_값이_잘못되었습니다_", resourceCulture);

        internal static string StringEdit_buttonOk_Click_ => ResourceManager.GetString("StringEdit_buttonOk_Click_", resourceCulture);

        internal static string StringEdit_buttonOk_Click_volt => ResourceManager.GetString("StringEdit_buttonOk_Click_volt", resourceCulture);

        internal static string StringEdit_buttonOk_Click_모델명을_입력하세요 => ResourceManager.GetString("StringEdit_buttonOk_Click_모델명을_입력하세요", resourceCulture);

        internal static string StringEdit_buttonOk_Click_모델명이_너무_깁니다__제한__한글7자_영문15자 => ResourceManager.GetString("StringEdit_buttonOk_Click_모델명이_너무_깁니다__제한__한글7자_영문15자", resourceCulture);

        internal static string StringEdit_buttonOk_Click_스트링번호_오류 => ResourceManager.GetString("StringEdit_buttonOk_Click_스트링번호_오류", resourceCulture);

        internal static string StringEdit_buttonOk_Click_이름을_입력하세요 => ResourceManager.GetString("StringEdit_buttonOk_Click_이름을_입력하세요", resourceCulture);

        internal static string StringEdit_buttonOk_Click_이름이_너무_깁니다__제한__한글15자_영문31자 => ResourceManager.GetString("StringEdit_buttonOk_Click_이름이_너무_깁니다__제한__한글15자_영문31자", resourceCulture);

        internal static string StringEdit_buttonOk_Click_확인 => ResourceManager.GetString("StringEdit_buttonOk_Click_확인", resourceCulture);

        internal static string StringList_Export_셀 => ResourceManager.GetString("StringList_Export_셀", resourceCulture);

        internal static string StringList_Export_스트링 => ResourceManager.GetString("StringList_Export_스트링", resourceCulture);

        internal static string StringList_InitializeDataGrid_VA수정시간 => ResourceManager.GetString("StringList_InitializeDataGrid_VA수정시간", resourceCulture);

        internal static string StringList_InitializeDataGrid_VA전송시간 => ResourceManager.GetString("StringList_InitializeDataGrid_VA전송시간", resourceCulture);

        internal static string StringList_InitializeDataGrid_V_하한 => ResourceManager.GetString("StringList_InitializeDataGrid_V_하한", resourceCulture);

        internal static string StringList_InitializeDataGrid_Ω_상한1 => ResourceManager.GetString("StringList_InitializeDataGrid_Ω_상한1", resourceCulture);

        internal static string StringList_InitializeDataGrid_Ω_상한2 => ResourceManager.GetString("StringList_InitializeDataGrid_Ω_상한2", resourceCulture);

        internal static string StringList_InitializeDataGrid_Ω_수정시간 => ResourceManager.GetString("StringList_InitializeDataGrid_Ω_수정시간", resourceCulture);

        internal static string StringList_InitializeDataGrid_Ω_전송시간 => ResourceManager.GetString("StringList_InitializeDataGrid_Ω_전송시간", resourceCulture);

        internal static string StringList_InitializeDataGrid_공칭전압 => ResourceManager.GetString("StringList_InitializeDataGrid_공칭전압", resourceCulture);

        internal static string StringList_InitializeDataGrid_모델 => ResourceManager.GetString("StringList_InitializeDataGrid_모델", resourceCulture);

        internal static string StringList_InitializeDataGrid_번호 => ResourceManager.GetString("StringList_InitializeDataGrid_번호", resourceCulture);

        internal static string StringList_InitializeDataGrid_셀_갯수 => ResourceManager.GetString("StringList_InitializeDataGrid_셀_갯수", resourceCulture);

        internal static string StringList_InitializeDataGrid_이름 => ResourceManager.GetString("StringList_InitializeDataGrid_이름", resourceCulture);

        internal static string StringList_InitializeDataGrid_초기_Ω => ResourceManager.GetString("StringList_InitializeDataGrid_초기_Ω", resourceCulture);

        internal static string StringList_SyncAll_레코드_다운로드_중___ => ResourceManager.GetString("StringList_SyncAll_레코드_다운로드_중___", resourceCulture);

        internal static string StringList_SyncAll_스트링_목록을_새로고치는_중___ => ResourceManager.GetString("StringList_SyncAll_스트링_목록을_새로고치는_중___", resourceCulture);

        internal static string StringList_SyncAll_슬롯_정보_새로고치는_중___ => ResourceManager.GetString("StringList_SyncAll_슬롯_정보_새로고치는_중___", resourceCulture);

        internal static string StringList_toolStripButton1_Click_1_ => ResourceManager.GetString("StringList_toolStripButton1_Click_1_", resourceCulture);

        internal static string StringList_toolStripButton1_Click_1_전체_동기화 => ResourceManager.GetString("StringList_toolStripButton1_Click_1_전체_동기화", resourceCulture);

        internal static string StringList_toolStripButton7_Click_ => ResourceManager.GetString("StringList_toolStripButton7_Click_", resourceCulture);

        internal static string StringList_toolStripButton7_Click_스트링_삭제 => ResourceManager.GetString("StringList_toolStripButton7_Click_스트링_삭제", resourceCulture);

        internal static string Wait_Wait_Load_잠시_기다려_주세요 => ResourceManager.GetString("Wait_Wait_Load_잠시_기다려_주세요", resourceCulture);

        internal static string Wait_backgroundWorker1_DoWork_처리_중____ => ResourceManager.GetString("Wait_backgroundWorker1_DoWork_처리_중____", resourceCulture);

        internal static string Wait_button1_Click_취소_하는_중___ => ResourceManager.GetString("Wait_button1_Click_취소_하는_중___", resourceCulture);
    }
}
