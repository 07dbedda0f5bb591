/*
 * Stores named values in a dictionary, the type that DelegateProcessCaller.Parameters reads from
 * the cache; Add trims names and replaces existing values.
 */
using System;
using System.Collections.Generic;
using IxleVan.Common;
using IxleVan.Common.EnterpriseLibrary.Process;

namespace IxleVan.Client.BLL
{
    public class DpcParameter
    {
        public DpcParameter()
        {
            dicParams = new Dictionary<string, object>();
        }
        #region SET GET

        private Dictionary<string, object> dicParams = null;

        /// <summary>
        /// Does not trim, unlike Add, so " X" misses a value added as "X"; a null name makes
        /// TryGetValue throw and null is returned.
        /// </summary>
        public object this[string ParaName]
        {
            get
            {
                object ReturnValue = null;
                try
                {
                    dicParams.TryGetValue(ParaName, out ReturnValue);
                }
                catch
                { }

                return ReturnValue;
            }
        }

        public bool Add(string ParaName, object ParaValue)
        {
            bool result = false;
            try
            {
                // A null name throws here and Add returns false; Add(" X", v) then Add("X", w)
                // leaves one entry, w.
                string key = ParaName.Trim();
                if (dicParams.ContainsKey(key))
                {

                    dicParams.Remove(key);

                    dicParams.Add(key, ParaValue);
                }
                else
                {
                    dicParams.Add(key, ParaValue);
                }
                result = true;
            }
            catch
            { }

            return result;
        }
        #endregion
    }
}
