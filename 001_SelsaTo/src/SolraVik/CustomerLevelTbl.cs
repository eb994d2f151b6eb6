/*
 * Builds five customer levels keyed "1" to "5", reading each level's grade and point from
 * customerlevel.ini sections of those names.
 */
using System.Collections;

using SelsaTo;

namespace SolraVik
{
	public class CustomerLevelTbl
	{
		public ArrayList SelectList_()
		{
			ArrayList list = new ArrayList();

			INIFile iniLevel = new INIFile("customerlevel.ini");
			for (int i = 1 ; i < 6 ; i++)
			{
				SCustomerLevel item = new SCustomerLevel();

				item.m_strKey = (i).ToString();
				item.m_strGrade =  iniLevel.WriteRead(item.m_strKey, "grade", item.m_strGrade);
				item.m_strPoint = iniLevel.WriteRead(item.m_strKey, "point", item.m_strPoint);
                
                list.Add(item);
			}
			return list;
		}
	}
}
