/*
 * Holds one entry's number and timestamp as nullable strings, both settable after construction.
 */
using PlatformAPI.Avalonia;
using System.Text.Json;
using System.Text.Json.Serialization;
using static OrientalNumber.Kitchen;

namespace OrientalNumber
{
    public class Record
    {
        public string? number { get; set; }
        public string? timestamp { get; set; }
    }
}
