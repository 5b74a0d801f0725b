/*
 * Serves a script that calls MFNamespace for 'GARTANO.Enumerations' with a function that builds
 * and returns an object named json. DataTypesByChar is serialized as JSON into a StringWriter
 * buffer and copied out line by line with a tab prefix. Statements then add json.CharsByDataType,
 * and assign ScopeToChar, MatchToChar and DataFuncToChar from PRIVITOR.Mappings as bare names
 * rather than json properties.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BriviNor;
using System.IO;

using Newtonsoft.Json;
using System.Configuration;

namespace GARTANO.js
{
    public class MappingsJs : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/javascript";
            context.Response.Output.WriteLine("MFNamespace('GARTANO.Enumerations', function(self) {");

            // The JSON is buffered rather than written straight to the response so each of its
            // lines can be tab-prefixed inside the function body.
            var buffer = new StringWriter();
            var jsonWriter = new JsonTextWriter(buffer);

            if (!Convert.ToBoolean(ConfigurationManager.AppSettings["Minified"]))
            {
                jsonWriter.Formatting = Formatting.Indented;
            }
            // Indentation only takes effect when Formatting is Indented; in minified mode the
            // whole object comes out on one line.
            jsonWriter.Indentation = 4;

            jsonWriter.WriteStartObject();

            WriteCharToTypeMappings(jsonWriter);

            jsonWriter.WriteEndObject();

            var reader = new StringReader(buffer.GetStringBuilder().ToString());

            context.Response.Output.WriteLine("\tvar json =");

            // Each line the JSON writer produced is emitted with a leading tab; the object's first
            // line lands on the line after "var json =".
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                context.Response.Output.Write("\t");
                context.Response.Output.WriteLine(line);
            }

            WriteTypeToCharMappings(context.Response.Output);
            WriteDictionaryMappings(context.Response.Output, "ScopeToChar", PRIVITOR.Mappings.searchFrom);
            WriteDictionaryMappings(context.Response.Output, "MatchToChar", PRIVITOR.Mappings.matchWords);
            WriteDictionaryMappings(context.Response.Output, "DataFuncToChar", PRIVITOR.Mappings.dataFunctions);

            context.Response.Output.WriteLine();
            context.Response.Output.WriteLine("\treturn json;");
            context.Response.Output.Write("});");
        }

        public void WriteCharToTypeMappings(JsonWriter writer)
        {
            writer.WritePropertyName("DataTypesByChar");
            writer.WriteStartObject();

            foreach (var value in Enum.GetValues(typeof (MFilesAPI.MFDataType)))
            {
                var type = (MFilesAPI.MFDataType) value;
                // Keys are the lower-cased char for each data type and values are its int value.
                // Two types mapping to the same char would write the same key twice.
                var c = PRIVITOR.DataTypeCharMapping.GetDataType(type);

                writer.WritePropertyName(c.ToString().ToLower());
                writer.WriteValue((int) type);
            }

            writer.WriteEndObject();
        }

        public void WriteTypeToCharMappings(TextWriter writer)
        {
            // The reverse map is emitted as statements rather than JSON, keyed by int value with
            // the char kept in its original case, as in json.CharsByDataType[n] = 'c';.
            writer.WriteLine("\tjson.CharsByDataType = {};");

            foreach (var value in Enum.GetValues(typeof(MFilesAPI.MFDataType)))
            {
                var type = (MFilesAPI.MFDataType) value;
                var c = PRIVITOR.DataTypeCharMapping.GetDataType(type);

                writer.Write("\tjson.CharsByDataType[");
                writer.Write((int) type);
                writer.Write("] = '");
                writer.Write(c);
                writer.WriteLine("';");
            }
        }

        /// <summary>
        /// Emits the dictionary inverted: each value, cast to int, becomes the index and its char
        /// key becomes the string.
        /// </summary>
        public void WriteDictionaryMappings<TValue>(
            TextWriter writer, 
            string name, 
            Dictionary<char, TValue> dict)
        {
            writer.Write("\t");
            writer.Write(name);
            writer.WriteLine(" = {};");

            foreach (var pair in dict)
            {
                writer.Write("\t");
                writer.Write(name);
                writer.Write("[");
                // Boxing and then unboxing to int works only when TValue is int or an enum whose
                // underlying type is int; anything else throws InvalidCastException at run time.
                writer.Write((int)(object)pair.Value);
                writer.Write("] = '");
                writer.Write(pair.Key);
                writer.WriteLine("';");
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
