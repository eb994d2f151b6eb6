using System;
using System.Collections;

namespace SelsaTo
{
	/// <summary>
	///  메뉴 Class.
	/// </summary>
	public class SMenu
	{
		public	string	m_strKey;		// 인덱스 
		public	string	m_strMenuName;	// 이름 
		public	string	m_strOrderNum;	// 일련 번호 
		public	string	m_strMenuMemo;	// 메모 
		public	string	m_strColorR;	// Color R
		public	string	m_strColorG;	// Color G
		public	string	m_strColorB;	// Color B
		/// <summary>
		/// Defaults to "0" when not set.
		/// </summary>
		public	string	m_strCommand = "0";	// Command 동일한 값의 메뉴는 히스토리에 쌍으로 보관된다.
	}
	public class MenuTblNew
	{
		/// <summary>
		///  메뉴 목록 
		/// </summary>
		public ArrayList SelectList_()
		{
			ArrayList	arrList = new ArrayList();
			if(MainManager.Instance.MenuClassList != null)
			{
				foreach(SMenu menu in MainManager.Instance.MenuClassList)
				{
					arrList.Add(menu);
				}
			}

			return	arrList;
		}
		/// <summary>
		///  지정된 Key 기준으로 찾음 
		/// </summary>
		public SMenu Select(string	strKey)
		{
			// With no match, a new empty SMenu is returned, never null, so callers cannot test for
			// null.
			SMenu	selMenu = new SMenu();
			if(MainManager.Instance.MenuClassList != null)
			{
				foreach(SMenu menu in MainManager.Instance.MenuClassList)
				{
					if(menu.m_strKey.Equals(strKey))
					{
						selMenu	= menu;
						break;
					}
				}
			}
			return	selMenu;
		}


		/// <summary>
		///  Insert..
		/// </summary>
		public bool InsertMenu(SMenu	menu)
		{
			// 갱신 
			if(IsExist(menu.m_strMenuName)>0)
			{
				// A name that already exists is replaced, not duplicated; false means "replaced",
				// not "failed".
				UpdateByName(menu);
				return	false;
			}

			// 추가 
			MainManager.Instance.MenuClassList.Add(menu);
			return	true;
		}

		/// <summary>
		///  찾음 
		/// </summary>
		public int IsExist(string	strMenuName)
		{
			if(MainManager.Instance.MenuClassList != null)
			{
				foreach(SMenu menu in MainManager.Instance.MenuClassList)
				{
					if(menu.m_strMenuName.Equals(strMenuName))
					{
						// The key is returned as a number, so a match whose key converts to 0
						// reads the same as "not found" to callers testing > 0.
						return	Define.atoi(menu.m_strKey);
					}
				}
			}
			return	0;

		}

		/// <summary>
		///  Name 기준의 Update
		/// </summary>
		public bool UpdateByName(SMenu	menu)
		{
			if(MainManager.Instance.MenuClassList != null)
			{
				foreach(SMenu menu_old in MainManager.Instance.MenuClassList)
				{
					if(menu_old.m_strMenuName.Equals(menu.m_strMenuName))
					{
						// Removing inside the foreach is only safe because the loop returns at
						// once; continuing to iterate after Remove would make the enumerator
						// throw. The replacement is appended, so the item moves to the end of the
						// list.
						MainManager.Instance.MenuClassList.Remove(menu_old);
						MainManager.Instance.MenuClassList.Add(menu);
						return	true;
					}
				}
			}
			return	false;
		}
		/// <summary>
		///  지정된 키를 갖는 메뉴 삭제
		/// </summary>
		public bool DeleteOld(string strKey)
		{
			SMenu	oldMenu = new SMenu();	// 대상 메뉴 
			if(MainManager.Instance.MenuClassList != null)
			{
				foreach(SMenu menu in MainManager.Instance.MenuClassList)
				{
					if(menu.m_strKey.Equals(strKey))
					{
						MainManager.Instance.MenuClassList.Remove(menu);
						return	true;
					}
				}
			}
			return	false;
		}
	}
}
