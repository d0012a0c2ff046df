using System;

namespace IS.DaldeNia.BLL.Common
{
    /// <summary>
	/// Класс для создания правильного формата строки сумм.
	/// по требованиям: 
	///     input 51    -> output 0,51
    ///     input 510   -> output 5,10
    ///     input 5100  -> output 51,00
	/// </summary>
	public static class PaymentSumCreator
	{
        public static string CreateSum(string sum)
        {
            if (!string.IsNullOrWhiteSpace(sum))
            {
                if (sum.Length < 3)
                {
                    return "0," + sum.PadLeft(2, '0');
                }
                
                return sum.Substring(0, sum.Length - 2) + "," + sum.Substring(sum.Length - 2, 2);
            }

            return String.Empty;
        }
	}
}
