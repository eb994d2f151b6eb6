using System;

namespace Hippo
{
    /// <summary>
    /// 수치 처리 공통 함수
    /// </summary>
    public class CommonUtil
    {
        public static double GetRound(double value, int digits)
        {
            return Math.Round(value, digits);
        }

        /// <summary>
        /// 천 단위 점찍기 (2000000 -> 2,000,000). Text that is not a plain number comes back as it is.
        /// </summary>
        public static string GetMoneyStyle(string figures)
        {
            decimal mValue;
            if (figures == null || !decimal.TryParse(figures, out mValue))
            {
                return figures;
            }
            int iPoint = figures.IndexOf('.');
            string strMoney = Math.Abs(Math.Truncate(mValue)).ToString("#,0");
            if (iPoint > -1)
            {
                strMoney += figures.Substring(iPoint);
            }
            return mValue < 0 ? "-" + strMoney : strMoney;
        }

        /// <summary>
        /// 숫자가 아닌 값은 "0"으로 바꾼다.
        /// </summary>
        public static string CheckDataValidation(string figures)
        {
            double dValue;
            if (figures == null || !double.TryParse(figures.Trim(), out dValue))
            {
                return "0";
            }
            return figures.Trim();
        }
    }
}
