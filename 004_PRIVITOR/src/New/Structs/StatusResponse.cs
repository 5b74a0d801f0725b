/*
 * Reports whether an operation succeeded, with a message. The empty constructor leaves Successful
 * false and Message null.
 */
using System;
using System.ComponentModel;

namespace BriviNor.Structs
{
    [Serializable]
    public class StatusResponse
    {
        public StatusResponse(bool success, string message)
        {
            Successful = success;
            Message = message;
        }

        public StatusResponse()
        { }

        [DefaultValue(false)] public bool Successful { get; set; }
        public string Message { get; set; }
    }
}
