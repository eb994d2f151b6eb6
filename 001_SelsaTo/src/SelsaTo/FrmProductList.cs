/*
 * Edits the products of one menu category. RefreshProductList rebuilds the rows and m_arrProduct
 * in the same order, picking a row copies that product into the text boxes, and the three buttons
 * send add, change or delete requests built from those boxes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using User_Control;

namespace SelsaTo
{
	/// <summary>
	/// 메뉴 관리 화면의 상품 목록 (고른 분류의 상품)과 상품 추가/변경/삭제 (4/84).
	/// </summary>
	public class FrmProductList : FrmSubList
	{
		/// <summary>
		/// An empty key shows every product; otherwise only products whose m_iMenuUid text equals
		/// this key are shown.
		/// </summary>
		public string m_strMenuKey = "";
		/// <summary>
		/// Kept parallel to the list rows, so SelectedItem can map a row index back to its product.
		/// </summary>
		private ArrayList m_arrProduct = new ArrayList();
		private TextBox txtPName;
		private TextBoxNumber txtPrice;
		private TextBoxNumber txtPoint;

		public FrmProductList()
			: base("상품", "상품", "가격", "적립금", "분류")
		{
			txtPName = new TextBox();
			AddControl("상품", txtPName, 120);
			txtPrice = new TextBoxNumber();
			AddControl("가격", txtPrice, 70);
			txtPoint = new TextBoxNumber();
			AddControl("적립금", txtPoint, 50);
			// Tags are boxed bytes because btnProduct_Click unboxes them with (byte); an int tag
			// would throw InvalidCastException there.
			AddButton("추가", new EventHandler(btnProduct_Click)).Tag = (byte)0;
			AddButton("변경", new EventHandler(btnProduct_Click)).Tag = (byte)1;
			AddButton("삭제", new EventHandler(btnProduct_Click)).Tag = (byte)2;
			lvList.SelectedIndexChanged += new EventHandler(lvList_SelectedIndexChanged);
		}

		public void RefreshProductList()
		{
			m_arrProduct.Clear();
			ArrayList arrRow = new ArrayList();
			foreach (SolraVik.SProduct product in MainManager.Instance.ProductList)
			{
				if (m_strMenuKey == "" || product.m_iMenuUid.ToString() == m_strMenuKey)
				{
					m_arrProduct.Add(product);
					arrRow.Add(new string[] { product.m_strPName, Define.setComma(product.m_strPrice), Define.setComma(product.m_strPoint), product.m_strMenuName });
				}
			}
			FillList(arrRow);
		}

		private void lvList_SelectedIndexChanged(object sender, EventArgs e)
		{
			SolraVik.SProduct product = (SolraVik.SProduct)SelectedItem(m_arrProduct);
			if (product == null)
				return;
			txtPName.Text = product.m_strPName;
			txtPrice.Text = product.m_strPrice;
			txtPoint.Text = product.m_strPoint;
		}

		/// <summary>
		/// 버튼의 Tag 가 명령 (0 추가: 고른 분류에, 1 변경과 2 삭제: 고른 상품). 응답이 오면 QuickPacketProcess 가 목록을 다시 받는다.
		/// </summary>
		private void btnProduct_Click(object sender, EventArgs e)
		{
			byte byOperate = (byte)((Button)sender).Tag;
			// Change and delete edit the selected object in place. With no row selected, nothing
			// is sent.
			SolraVik.SProduct product = byOperate == 0 ? new SolraVik.SProduct() : (SolraVik.SProduct)SelectedItem(m_arrProduct);
			if (product == null)
				return;
			if (byOperate == 0)
				product.m_iMenuUid = Define.atoi(m_strMenuKey);
			product.m_strPName = txtPName.Text;
			product.m_strPrice = txtPrice.Text;
			product.m_strPoint = txtPoint.Text;
			QuickServerPacketManager.SendProductTransDB(product, byOperate);
		}
	}
}
