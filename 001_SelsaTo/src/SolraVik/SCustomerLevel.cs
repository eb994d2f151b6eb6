/*
 * Holds one customer level's grade and point as strings on top of SDB.
 */
namespace SolraVik
{
    public class SCustomerLevel: SDB
    {
        public string m_strGrade;
        public string m_strPoint;

    }
}
