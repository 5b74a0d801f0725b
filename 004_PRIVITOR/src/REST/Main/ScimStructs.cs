/*
 * SCIM support types. PatchOperations reads one PATCH operation and turns its value into a partly
 * filled resource object. ServiceConfig, ResourceTypes and Schema build the fixed discovery
 * answers: patch is the one supported feature, only User and Group resources exist, and each
 * schema carries metadata built from the caller's host. Schemas gathers the two schemas into one
 * list.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace BriviNor.Structs.Scim
{
  /// <summary>
  /// One SCIM PATCH operation. The deserializer sets op, path and value, and GetValue then maps
  /// value onto a new T through reflection.
  /// </summary>
  public class PatchOperations<T> where T : new()
  {
    /// <summary>
    /// Shared by all instances. It matches a path segment with no whitespace before a bracketed
    /// filter, for example emails[type eq "work"], and captures the whole segment.
    /// </summary>
    private static Regex arrayPath = new Regex(@"^(\S+\[.+\])$");

    public string op; //operation
    public string path; //for wich attribute
    public object value;

    /// <summary>
    /// With no fieldName, value's text is deserialized whole into T. Otherwise a fresh T is
    /// returned with only the named field set. Any exception in either branch makes the method
    /// return default(T) instead, which is null for reference types.
    /// </summary>
    public T GetValue(string fieldName = null)
    {
      T result;

      try
      {
        //If no field is specified, return the object completely.
        if (!string.IsNullOrEmpty(fieldName))
        {
          //Else only return the value on the field given in "fieldName"
          Type t = typeof(T);
          result = new T();

          BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Instance;

          // Only the first two dot-separated segments are read: the attribute, and a sub-attribute
          // when there are exactly two.
          string[] splitName = fieldName.Split('.');
          // The lookup ignores case, so "UserName" finds a field named userName; only public
          // instance fields count, not properties.
          FieldInfo field = t.GetField(splitName.First(), bindingFlags);
          object fieldValue = null;

          //Is this a sub-attribute?
          if (field == null)
          {
            Match arrayFilter = arrayPath.Match(splitName.First());

            if (arrayFilter.Success)
            {
              // The filter parser supplies the attribute name, used here for the field lookup, and
              // a sub-filter whose field and value are written into the new element further on.
              var filter = ScimFilter.GetFilter(arrayFilter.Groups[1].Value);
              field = t.GetField(filter.field, bindingFlags);

              t = field.FieldType;

              // Only equality sub-filters are accepted; any other operator, or a missing
              // sub-filter, throws, and the catch turns that into default(T).
              if ( filter.subFilter?.oper != "eq" )
                throw new ArgumentException("Sub-attribute operator not supported."); 

              if (field != null)
              {
                //Create sub-attribute array for Member
                var arrayElementType = t.GetElementType();
                object subResult = null;


                // The field's type is an array, and a one-element array is made to hold the single
                // element this operation sets.
                var subFields = (Array)Activator.CreateInstance(t, 1);
                fieldValue = subFields;

                if (splitName.Length == 2)
                {
                  //The value object returned from SCIM-request in fact is a JArray and can be treated as such.
                  if (value.GetType() == typeof(JArray))
                    value = ((JArray)value)[0]["value"].ToString();

                  subResult = Activator.CreateInstance(arrayElementType);

                  // The sub-attribute named after the dot gets the raw value; a type that does not
                  // match makes SetValue throw, and the result is default(T).
                  subResult.GetType().GetField(splitName[1], bindingFlags).SetValue(subResult, value);
                }
                else
                {
                  // With no sub-attribute, the first array item is reparsed as a whole element of
                  // the array's element type.
                  if (value.GetType() == typeof(JArray))
                    value = ((JArray)value)[0].ToString();

                  Type type = value.GetType();

                  if (type.IsPrimitive)
                    throw new ArgumentException("Could not handle primitive subattribute.");

                  subResult = JsonConvert.DeserializeObject(value.ToString(), arrayElementType);
                }

                var subFilter = filter.subFilter;
                // Writes the filter's own condition into the element, so emails[type eq "work"]
                // yields an element whose type is "work" along with the patched data.
                subResult.GetType().GetField(subFilter.field, bindingFlags).SetValue(subResult, subFilter.value);
                subFields.SetValue(subResult, 0);
              }
            }
          }
          else
          {
            if (splitName.Length == 2)
            {
              t = field.FieldType;

              // A dotted path needs a class-typed field that can hold the sub-attribute;
              // value-type fields are rejected and yield default(T).
              if (!t.IsClass)
              {
                throw new ArgumentException();
              }

              if (value.GetType() == typeof(JArray))
                value = ((JArray)value)[0]["value"].ToString();

              fieldValue = Activator.CreateInstance(t);
              t.GetField(splitName[1], bindingFlags).SetValue(fieldValue, value);
            }
            else
            {
              var nestedType = field.FieldType;
              // For a simple field, a JArray value gives up its first item's "value" text, so
              // [{"value":"x"}] becomes "x".
              if ((nestedType.IsPrimitive || nestedType == typeof(string) || nestedType == typeof(decimal)) && value.GetType() == typeof(JArray))
                value = ((JArray)value)[0]["value"].ToString();

              Type type = value.GetType();

              //It is no class, return the string regardles of the original value.
              fieldValue = type.IsPrimitive || type == typeof(string) || type == typeof(decimal) ? value : JsonConvert.DeserializeObject(value.ToString(), field.FieldType);
            }
          }

          // A field that stays null here is a bracketed segment whose attribute was not found, or
          // a segment that neither names a field nor matches the filter pattern.
          if (field != null)
            field.SetValue(result, fieldValue);
          else
          {
            //The field was not found, this is an error.
            throw new ArgumentException("Given attribute not existing: " + fieldName);
          }
        }
        else
          result = (T)JsonConvert.DeserializeObject<T>(value.ToString());
      }
      catch
      {
        result = default(T);
      }

      return result;
    }
  }

  /// <summary>
  /// SCIM service provider configuration. Every capability is off except patch, and bearer token is
  /// the only authentication scheme. The getters are public and the setters private, so the values
  /// are fixed once the constructor has run.
  /// </summary>
  public class ServiceConfig
  {
    public class supportStatus
    {
      public bool supported;

      /// <summary>
      /// A supportStatus built with no argument reports the feature as unsupported.
      /// </summary>
      public supportStatus(bool supported = false)
      {
        this.supported = supported;
      }
    }

    public struct authSchemas
    {
      public string name;
      public string description;
      public string type;
      public bool primary;
    }

    public string[] schemas { get; private set; }

    public supportStatus patch { get; private set; }
    public supportStatus bulk { get; private set; }
    public supportStatus filter { get; private set; }
    public supportStatus changePassword { get; private set; }
    public supportStatus sort { get; private set; }
    public supportStatus etag { get; private set; }

    public authSchemas[] authenticationSchemes { get; private set; }

    public ServiceConfig()
    {
      schemas = new string[] { "urn:ietf:params:scim:schemas:core:2.0:ServiceProviderConfig" };

      patch = new supportStatus(true);
      bulk = new supportStatus(false);
      filter = new supportStatus(false);
      changePassword = new supportStatus(false);
      sort = new supportStatus(false);
      etag = new supportStatus(false);

      // A single scheme, marked as primary.
      authenticationSchemes = new authSchemas[] { new authSchemas() { name = "OAuth Bearer Token", description = "Authentication scheme using the OAuth Bearer Token Standard", type = "oauthbearertoken", primary = true } };
    }
  }

  /// <summary>
  /// Lists the SCIM resource types this service exposes, each tagged with the ResourceType schema
  /// URN.
  /// </summary>
  public class ResourceTypes
  {
    public class ResourceType
    {
      public string[] schemas;

      public string name;
      public string endpoint;
      public string schema;

      public ResourceType()
      {
        schemas = new string[] { "urn:ietf:params:scim:schemas:core:2.0:ResourceType" };
      }
    }

    /// <summary>
    /// Builds a new list on every call, so callers may change it freely; it always holds exactly
    /// two entries, User then Group.
    /// </summary>
    public static List<ResourceType> GetResourceTypes()
    {
      return new List<ResourceType>() {
        new ResourceType{
          name = "User",
          endpoint = "/REST/scim/Users",
          schema = "urn:ietf:params:scim:schemas:core:2.0:User"
        },
        new ResourceType{
          name = "Group",
          endpoint = "/REST/scim/Groups",
          schema = "urn:ietf:params:scim:schemas:core:2.0:Group"
        }
      };
    }
  }

  /// <summary>
  /// SCIM schema description. The constructor is private, so the only instances come from
  /// GetUserSchema and GetGroupSchema.
  /// </summary>
  public class Schema
  {
    public class Attribute
    {
      /// <summary>
      /// Plain value holder for one attribute definition; subAttributes stays null unless the
      /// attribute is complex.
      /// </summary>
      public Attribute(string name, string type, bool multiValued, string description, bool required, string mutability, string returned, string uniqueness, Schema.Attribute[] subAttributes = null)
      {
        this.name = name;
        this.type = type;
        this.multiValued = multiValued;
        this.description = description;
        this.required = required;
        this.mutability = mutability;
        this.returned = returned;
        this.uniqueness = uniqueness;
        this.subAttributes = subAttributes;
      }

      public string name { get; private set; }
      public string type { get; private set; }
      public bool multiValued { get; private set; }
      public string description { get; private set; }
      public bool required { get; private set; }
      public string mutability { get; private set; }
      public string returned { get; private set; }
      public string uniqueness { get; private set; }
      public Attribute[] subAttributes { get; private set; }
    }

    public string[] schemas { get; private set; }

    public string id { get; private set; }
    public string name { get; private set; }
    public string description { get; private set; }
    public List<Attribute> attributes { get; private set; }

    public ScimMetadata meta { get; private set; }

    /// <summary>
    /// Each schema is tagged with the Schema URN, whatever resource it describes.
    /// </summary>
    private Schema(string id, string name, string description, List<Attribute> attributes, ScimMetadata meta)
    {
      schemas = new string[] { "urn:ietf:params:scim:schemas:core:2.0:Schema" };

      this.id = id;
      this.name = name;
      this.description = description;
      this.attributes = attributes;

      this.meta = meta;
    }

    /// <summary>
    /// Describes three user attributes: a required, immutable userName that must be unique on the
    /// server, a complex name with a formatted part, and a single-valued complex emails entry whose
    /// type is read-only. The host is passed only into the metadata.
    /// </summary>
    public static Schema GetUserSchema(string host)
    {
      var attributes = new List<Attribute>();
      attributes.Add(new Attribute("userName", "string", false, "Unique identifier for the User.", true, "immutable", "default", "server"));
      var subAtt1 = new Attribute("formatted", "string", false, "The full name.", false, "readWrite", "default", "none");
      attributes.Add(new Attribute("name", "complex", false, "User's real name component(s).", false, "readWrite", "default", "none", new Attribute[] { subAtt1 }));
      var subAtt2 = new Attribute("value", "string", false, "E-mail addresses for the user.", false, "readWrite", "default", "none");
      var subAtt3 = new Attribute("type", "string", false, "Only 'work' supported.", false, "readOnly", "default", "none");
      attributes.Add(new Attribute("emails", "complex", false, "E-mail address for the user.", false, "readWrite", "default", "none", new Attribute[] { subAtt2, subAtt3 }));

      return new Schema(
        "urn:ietf:params:scim:schemas:core:2.0:User",
        "User",
        "User Account",
        attributes,
        new ScimMetadata(host, ScimMetadata.ResourceType.Schema, 0, "User")
      );
    }

    /// <summary>
    /// Describes a required displayName and a multi-valued members attribute whose value, ref and
    /// display sub-attributes are all immutable.
    /// </summary>
    public static Schema GetGroupSchema(string host)
    {
      var attributes = new List<Attribute>();
      attributes.Add(new Attribute("displayName", "string", false, "Human readable name for the Group.", true, "readWrite", "default", "server"));
      var subAtt1 = new Attribute("value", "string", false, "Identifier of the member of this Group.", false, "immutable", "default", "none");
      var subAtt2 = new Attribute("ref", "string", false, "Location URI of the member of this Group.", false, "immutable", "default", "none");
      var subAtt3 = new Attribute("display", "string", false, "The full name of the user.", false, "immutable", "default", "none");
      attributes.Add(new Attribute("members", "complex", true, "The URI of the corresponding member resource of this Group.", false, "readWrite", "default", "none", new Attribute[] { subAtt1, subAtt2, subAtt3 }));

      return new Schema(
        "urn:ietf:params:scim:schemas:core:2.0:Group",
        "Group",
        "Group",
        attributes,
        new ScimMetadata(host, ScimMetadata.ResourceType.Schema, 0, "Group")
      );
    }
  }

  /// <summary>
  /// Returns a new list each time, with the User schema before the Group schema, both built for the
  /// same host.
  /// </summary>
  public static class Schemas
  {
    public static List<Schema> GetSchemas(string host)
    {
      return new List<Schema>() { Schema.GetUserSchema(host), Schema.GetGroupSchema(host) };
    }
  }
}
