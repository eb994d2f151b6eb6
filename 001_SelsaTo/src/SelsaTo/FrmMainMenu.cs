/*
 * The menu screen. The class list comes from MenuTblNew, and choosing a row fills the inputs and
 * points the hosted product list at that class key. Add, change and delete all go through one
 * handler, which reads the command from the button's Tag. After a successful request the classes
 * are reloaded from the server and both lists are redrawn.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 메뉴 관리 화면: 메뉴 분류 목록과 분류 추가/변경/삭제, 고른 분류의 상품 목록.
	/// </summary>
	public class FrmMainMenu : FrmSubList
	{
		private FrmProductList m_frmProductList = new FrmProductList();
		private MenuTblNew m_menuTbl = new MenuTblNew();
		private TextBox txtMenuName;
		private TextBox txtOrderNum;
		private TextBox txtMenuMemo;

		public FrmMainMenu()
			: base("메뉴 관리", "분류", "순서", "메모")
		{
			txtMenuName = new TextBox();
			AddControl("분류", txtMenuName, 100);
			txtOrderNum = new TextBox();
			AddControl("순서", txtOrderNum, 40);
			txtMenuMemo = new TextBox();
			AddControl("메모", txtMenuMemo, 120);
			AddButton("추가", new EventHandler(btnMenuClass_Click)).Tag = "0";
			AddButton("변경", new EventHandler(btnMenuClass_Click)).Tag = "1";
			AddButton("삭제", new EventHandler(btnMenuClass_Click)).Tag = "2";
			lvList.SelectedIndexChanged += new EventHandler(lvList_SelectedIndexChanged);

			frmMain.HostForm(m_frmProductList, this, DockStyle.Right);
			m_frmProductList.Width = 560;
		}

		public void RefreshMenuClassList()
		{
			ArrayList arrRow = new ArrayList();
			foreach (SMenu menu in m_menuTbl.SelectList_())
			{
				arrRow.Add(new string[] { menu.m_strMenuName, menu.m_strOrderNum, menu.m_strMenuMemo });
			}
			FillList(arrRow);
			// Redrawing the classes also redraws the product list for the key it already holds.
			m_frmProductList.RefreshProductList();
		}

		public void RefreshProductList()
		{
			m_frmProductList.RefreshProductList();
		}

		private void lvList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Rows were filled in SelectList_ order, so the same list is read again to find the
			// chosen class.
			SMenu menu = (SMenu)SelectedItem(m_menuTbl.SelectList_());
			if (menu == null)
				return;

			txtMenuName.Text = menu.m_strMenuName;
			txtOrderNum.Text = menu.m_strOrderNum;
			txtMenuMemo.Text = menu.m_strMenuMemo;
			m_frmProductList.m_strMenuKey = menu.m_strKey;
			m_frmProductList.RefreshProductList();
		}

		/// <summary>
		/// 버튼의 Tag 가 명령 (0 추가, 1 변경, 2 삭제). 분류는 이름으로 찾고, 색은 고른 분류의 것을 둔다.
		/// </summary>
		private void btnMenuClass_Click(object sender, EventArgs e)
		{
			// The class whose key the product list holds, which is the last one chosen, supplies
			// the colour. The name, order number and memo come from the inputs.
			SMenu menuSelect = m_menuTbl.Select(m_frmProductList.m_strMenuKey);
			SMenu menu = new SMenu();
			menu.m_strMenuName = txtMenuName.Text;
			menu.m_strOrderNum = txtOrderNum.Text;
			menu.m_strMenuMemo = txtMenuMemo.Text;
			menu.m_strColorR = menuSelect.m_strColorR;
			menu.m_strColorG = menuSelect.m_strColorG;
			menu.m_strColorB = menuSelect.m_strColorB;
			menu.m_strCommand = (string)((Button)sender).Tag;
			if (Util.requestMenuClass(menu))
			{
				Util.jsonShopMenuClass();
				RefreshMenuClassList();
			}
		}
	}
}
