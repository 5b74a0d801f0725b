/*
 * Serves a script that passes one JSON object to MFNamespace under 'GARTANO.Enumerations', holding
 * one nested object per listed enum type that maps trimmed member names to integer values.
 * ProcessRequest writes the call prefix, streams the object through a JsonTextWriter over the
 * response output, and then closes the call. WriteEnum emits each enum's nested object into that
 * same writer.
 */
using System;
using System.Web;

using System.Configuration;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GARTANO.js
{
    public class EnumerationsJs : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/javascript";
            // The JsonTextWriter below writes to this same Response.Output, so the prefix, the
            // object and the closing ");" come out in that order in one stream.
            context.Response.Output.Write("MFNamespace('GARTANO.Enumerations', ");

            var writer = new JsonTextWriter(context.Response.Output);

            // A missing Minified setting converts to false, so the output is indented by default.
            // A value other than "true" or "false" makes Convert.ToBoolean throw FormatException.
            if (!Convert.ToBoolean(ConfigurationManager.AppSettings["Minified"]))
            {
                writer.Formatting = Formatting.Indented;
            }

            writer.WriteStartObject();
            WriteEnum(writer, typeof(MFilesAPI.MFDataType));
            WriteEnum(writer, typeof(MFilesAPI.MFBuiltInPropertyDef));
            WriteEnum(writer, typeof(MFilesAPI.MFFolderContentItemType));
            WriteEnum(writer, typeof(MFilesAPI.MFDataFunction));
            WriteEnum(writer, typeof(MFilesAPI.MFFullTextSearchFlags));
            WriteEnum(writer, typeof(MFilesAPI.MFBuiltInObjectType));
            WriteEnum(writer, typeof(MFilesAPI.MFAutomaticValueType));
            WriteEnum(writer, typeof(MFilesAPI.MFBuiltInView));
            WriteEnum(writer, typeof(MFilesAPI.MFBuiltInValueList));
            WriteEnum(writer, typeof(MFilesAPI.MFObjectVersionFlag));
            WriteEnum(writer, typeof(MFilesAPI.MFPermission));
            WriteEnum(writer, typeof(BriviNor.Structs.GroupingInfo));
            WriteEnum(writer, typeof(MFilesAPI.MFACLMode));
            WriteEnum(writer, typeof(MFilesAPI.MFPredefinedSearchFilterType));
            WriteEnum(writer, typeof(MFilesAPI.MFFolderUIStateLocationType));
            WriteEnum(writer, typeof(MFilesAPI.MFFolderListingColumnFlags));
            WriteEnum(writer, typeof(MFilesAPI.MFFolderListingViewMode));
            WriteEnum(writer, typeof(MFilesAPI.MFFolderListingItemGroupingMode));
            WriteEnum(writer, typeof(MFilesAPI.MFFolderColumnId));
            WriteEnum(writer, typeof(MFilesAPI.MFExternalDBRefreshType));
            WriteEnum(writer, typeof(MFilesAPI.MFAssignmentType));
            WriteEnum(writer, typeof(MFilesAPI.MFFileInformationType));
            WriteEnum(writer, typeof(MFilesAPI.MFFolderDefType));
            WriteEnum(writer, typeof(MFilesAPI.MFSpecialObjectFlag));
            WriteEnum(writer, typeof(MFilesAPI.MFObjectCapabilityFlag));
            WriteEnum(writer, typeof(MFilesAPI.MFFolderDefType));

            WriteEnum(writer, typeof(MFilesAPI.MFObjVerVersionType));

            writer.WriteEndObject();
            context.Response.Output.Write(");");
        }

        /// <summary>
        /// Writes the enum's simple type name as a property whose value is an object of member name
        /// to int value.
        /// </summary>
        public void WriteEnum(JsonWriter writer, Type enumType)
        {
            var name = enumType.Name;

            writer.WritePropertyName(name);
            writer.WriteStartObject();

            foreach (var value in Enum.GetValues(enumType))
            {
                var enumValue = value;

                // Every member name must start with the type name. For an enum named Color, a
                // member ColorRed becomes "Red". A member name shorter than the type name makes
                // Substring throw.
                var memberName = Enum.GetName(enumType, enumValue).Substring(name.Length);

                writer.WritePropertyName(memberName);
                // The cast unboxes the value, which works only for enums whose underlying type is
                // int. Any other underlying type throws InvalidCastException.
                writer.WriteValue((int) enumValue);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
