/*
 * Input pair made of a GUID string naming a configuration entry and the value to save.
 */
using System;
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace BriviNor.Structs.Input {
	public class ConfigInfo {

    public ConfigInfo() { }

    public string Guid;

    /// <summary>
    /// Value to set
    /// </summary>
    public string SaveValue;
	}
}
