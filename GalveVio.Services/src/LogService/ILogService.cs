/*
 * Logs plain messages, titled key-value tables and exceptions, and identifies a user with attached
 * key-value details.
 */
using System;
using System.Collections.Generic;

namespace GalveVio.Services.LogService
{
    public interface ILogService
    {
        void SetKeyInsights(string id);
        void Write(string msg);
        void WriteInInsights(string title, IDictionary<string, string> tableInfo);
        void Report(Exception ex);        
        void Identify(string user, IDictionary<string, string> tableInfo);
    }
}
