using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Xml.Serialization;
using MFilesAPI;
using PRIVITOR.Configuration;
using BriviNor.Exceptions;

namespace PRIVITOR.Applications
{
    /// <summary>
    /// Abstract base class for providers which give access to the contents
    /// of an application for the web client.
    /// </summary>
    public abstract class ApplicationProvider
    {
        public string Guid { get { return this.ApplicationInfo.Guid; } }

        public string ApplicationPath { get; set; }

        public BriviNor.Structs.Application ApplicationInfo { get; protected set; }

        public void Load()
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(BriviNor.Structs.Application));
            Stream xmlResource = GetResource("appdef.xml");
            var application = (BriviNor.Structs.Application)xmlSerializer.Deserialize(xmlResource);
            this.ApplicationInfo = application;
            xmlResource.Close();
        }

        /// <summary>
        /// Writes the given resource directly to the stream.
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="stream"></param>
        public virtual void WriteTo(string resource, Stream stream)
        {
            Stream resourceReader = GetResource(resource);
            resourceReader.CopyTo(stream);
            resourceReader.Close();
        }

        /// <summary>
        /// Gets the resource at the given path of the application.
        /// </summary>
        /// <param name="resource"> The resource path to get. This is a resource path, so forward slashes should be used.</param>
        /// <returns>A stream from which the resource can be read.</returns>
        public abstract Stream GetResource(string resource);

        /// <summary>
        /// Gets the last modified time of the given resource.
        /// </summary>
        /// <param name="resource"> The resource path. With forward slashes.</param>
        /// <returns>The time the resource was last modified.</returns>
        public abstract DateTime GetResourceModifiedTime(string resource);

        public static ApplicationProvider ConstructProvider(string path)
        {
            if (DirectoryApplicationProvider.IsValidPath(path))
            {
                return new DirectoryApplicationProvider(path);
            }
            else if (ZipApplicationProvider.IsValidPath(path))
            {
                return new ZipApplicationProvider(path);
            }
            else
            {
                throw new NotFoundException(string.Format("No valid application found in path '{0}'", path));
            }
        }

        public static ApplicationProvider GetProvider(string path)
        {
            ApplicationProvider provider = ConstructProvider(path);
            provider.ApplicationPath = path;
            provider.Load();
            return provider;
        }
    }
}
