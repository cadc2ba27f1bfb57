/*
 * Resolves an encoding by name with Encoding.GetEncoding and returns the supplied default whenever
 * that lookup throws, for example for an unknown name.
 */
using System;
using System.Text;


namespace PellaRa.LineGene
{
    public static class EncodingHelper
    {
        /// <summary>
        /// 自动选择编码
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="defaultEncoding"></param>
        public static Encoding GetEncoding(string firstName, Encoding defaultEncoding)
        {
            try
            {
                return Encoding.GetEncoding(firstName);
            }
            catch (Exception)
            {
                return defaultEncoding;
            }
        }
    }
}
