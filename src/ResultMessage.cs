/*
 * Serializable result objects that start out successful: Code defaults to "SUCCESS" and Msg to an
 * empty string. ResultMessageData adds an untyped Data payload.
 */
using System;

namespace Galbenia
{
    [Serializable]
    public class ResultMessage : IResultMessage
    {
        public string Code { get; set; } = "SUCCESS";

        public string Msg { get; set; } = "";

        public ResultMessage()
        {
            
        }

        public ResultMessage(string code, string msg)
        {
            Code = code;
            Msg = msg;
        }


        public bool IsSuccess()
        {
            // Exact, case-sensitive comparison, so any other code, including null, counts as
            // failure.
            return Code == "SUCCESS";
        }
    }


    [Serializable]
    public class ResultMessageData : ResultMessage
    {
        public Object Data { get; set; }

        public ResultMessageData()
        {
            
        }
    }
}
