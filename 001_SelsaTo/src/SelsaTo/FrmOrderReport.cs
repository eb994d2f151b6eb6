/*
 * Draws sales for a date range as a column chart per year, month, weekday or day, and lists sales
 * per customer and period below the chart. One search builds both from the same start, end and
 * unit. It runs when the form loads and on each press of 조회.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Hippo;
using Hippo.Controls.Form;

namespace SelsaTo
{
	/// <summary>
	/// 매출 통계: 기간의 매출을 단위(년, 월, 요일, 일)별 차트로, 고객별 매출을 목록으로.
	/// </summary>
	public class FrmOrderReport : FrmSubList
	{
		/// <summary>
		/// Parallel to M_STR_QTYPE by index, so the unit box's index picks both the label suffix
		/// and the query type that is sent.
		/// </summary>
		private static readonly string[] M_STR_UNIT = { "년", "월", "요일", "일" };
		private static readonly string[] M_STR_QTYPE = { "yy", "mon", "weeks", "d" };

		private DateTimePicker dtpStart;
		private DateTimePicker dtpEnd;
		private ComboBox cbxUnit;
		private Button btnSearch;
		private hHippoChart chartOrder;

		public FrmOrderReport()
			: base("매출 통계", "전화번호", "기간", "매출")
		{
			dtpStart = new DateTimePicker();
			dtpStart.Format = DateTimePickerFormat.Short;
			// On the 17th, AddDays(1 - 17) moves back 16 days to the first of the month.
			dtpStart.Value = DateTime.Today.AddDays(1 - DateTime.Today.Day);
			AddControl("기간", dtpStart, 110);
			dtpEnd = new DateTimePicker();
			dtpEnd.Format = DateTimePickerFormat.Short;
			AddControl("~", dtpEnd, 110);
			cbxUnit = new ComboBox();
			cbxUnit.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxUnit.Items.AddRange(M_STR_UNIT);
			cbxUnit.SelectedIndex = 3;
			AddControl("단위", cbxUnit, 70);
			btnSearch = new Button();
			btnSearch.Text = "조회";
			btnSearch.Click += new EventHandler(btnSearch_Click);
			pnlTop.Controls.Add(btnSearch);

			chartOrder = new hHippoChart();
			chartOrder.Dock = DockStyle.Top;
			chartOrder.Height = 380;
			chartOrder.ChartKind = ChartKind.Column;
			chartOrder.Titles.Text = this.Text;
			// 크기가 바뀌면 틀만 다시 그려지므로 자료를 다시 그린다.
			chartOrder.ChartSizeChanged += delegate { chartOrder.DrawChart(); };
			// Docking runs from the last child index back to the first, so index 1 lets the
			// toolbar take the top, then the chart, and the list fills the rest.
			this.Controls.Add(chartOrder);
			// 도구줄 아래, 목록 위
			this.Controls.SetChildIndex(chartOrder, 1);
			this.ClientSize = new Size(900, 640);
			this.Load += new EventHandler(btnSearch_Click);
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			string strStart = dtpStart.Value.ToString("yyyy-MM-dd");
			string strEnd = dtpEnd.Value.ToString("yyyy-MM-dd");
			int iUnit = cbxUnit.SelectedIndex;
			string strType = M_STR_QTYPE[iUnit];

			DataTable table = new DataTable();
			table.Columns.Add("기간");
			table.Columns.Add("매출");
			ArrayList list = Util.jsonLoadOrderChart(strStart, strEnd, strType);
			// The yearly answer is a flat list rather than SOrderChart items. The loop condition
			// skips a last year that has no total, so five items still give two rows.
			if (strType == "yy")
			{
				// 년 단위는 년, 합계가 번갈아 든다.
				for (int i = 0; i + 1 < list.Count; i += 2)
				{
					table.Rows.Add(ColText(iUnit, (string)list[i]), list[i + 1]);
				}
				// 주문이 없는 기간은 시작 년도의 0 으로 그린다.
				if (table.Rows.Count == 0)
				{
					table.Rows.Add(ColText(iUnit, dtpStart.Value.Year.ToString()), "0");
				}
			}
			else
			{
				foreach (SOrderChart chart in list)
				{
					table.Rows.Add(ColText(iUnit, chart.m_strCol), chart.m_strVal);
				}
			}
			chartOrder.DrawChart(table, "기간", "매출");

			ArrayList arrRow = new ArrayList();
			// m_strName goes through SetTelText into the phone-number column.
			foreach (SOrderReport report in Util.LoadOrderCustomer(strStart, strEnd, strType))
			{
				arrRow.Add(new string[] { Define.SetTelText(report.m_strName), ColText(iUnit, report.m_strCol), Define.setComma(report.m_strVal) });
			}
			FillList(arrRow);
		}

		/// <summary>
		/// 기간 값 뒤에 단위를 붙인다. 요일은 0(일) ~ 6(토).
		/// </summary>
		private static string ColText(int iUnit, string strCol)
		{
			if (M_STR_QTYPE[iUnit] == "weeks")
			{
				// Here "3" gives "수", which ColText then returns as "수요일".
				strCol = "일월화수목금토".Substring(Define.atoi(strCol), 1);
			}
			return strCol + M_STR_UNIT[iUnit];
		}
	}
}
