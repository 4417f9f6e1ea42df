/*
 * Fluent setters that overwrite Code and Msg on the given ResultMessage and return the same
 * instance, so calls can be chained.
 */
using System;

namespace Galbenia
{
    public static class ResultMessageExtension
    {
        public static ResultMessage Success(this ResultMessage result)
        {
            
            result.Code = "SUCCESS";
            result.Msg = "";
            return result;
        }

        public static ResultMessage Error(this ResultMessage result, Exception ex)
        {
            result.Code = "ERROR";
            // Only the exception's Message is kept; its stack trace and inner exceptions are
            // dropped.
            result.Msg = ex.Message;
            return result;
        }


        public static ResultMessage Error(this ResultMessage result,string msg)
        {
            result.Code = "ERROR";
            result.Msg = msg;
            return result;
        }
    }
}
