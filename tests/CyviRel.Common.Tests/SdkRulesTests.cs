using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.Hosting.Common;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using CyviRel.Extensibility.IntelligenceServices;
using Xunit;

namespace CyviRel.Common.Tests
{
	/// <summary>
	/// The rules of the SDK that the connector host relies on.
	/// </summary>
	public class SdkRulesTests
	{
		private static readonly ReadOnlyCollection<string> None = new ReadOnlyCollection<string>(new string[0]);

		[Fact]
		public void FolderRequestSplitKeepsOnlyObjectPermissions()
		{
			// The host asks for permissions separately: the object data request keeps its permissions part only.
			var target = new RepositoryConnectorDeclaration();
			var objectRequest = new HostObjectVersionDataRequest(target, None, None)
				.SetObjectInfoRequest(RequestPartUsage.Required)
				.SetPermissionsRequest(RequestPartUsage.MayBeUsed);
			var request = new HostFolderDataRequest(target)
				.SetFolderInfoRequest(RequestPartUsage.Required)
				.SetObjectDataRequest(RequestPartUsage.Required, objectRequest);

			var permissionsOnly = HostFolderDataRequest.CreateEmpty(request, HostFolderDataRequest.ObjectDataRequestCopyBehaviour.PreservePermissionsOnly);
			var clone = HostFolderDataRequest.CreateClone(request).SetFolderInfoRequest(RequestPartUsage.NotRequired);

			Assert.Equal(RequestPartUsage.NotRequired, permissionsOnly.FolderInfo.Usage);
			Assert.Equal(RequestPartUsage.Required, permissionsOnly.ObjectData.Usage);
			Assert.Equal(RequestPartUsage.NotRequired, permissionsOnly.HostObjectDataRequest.ObjectInfo.Usage);
			Assert.Equal(RequestPartUsage.MayBeUsed, permissionsOnly.HostObjectDataRequest.Permissions.Usage);
			Assert.Equal(RequestPartUsage.Required, request.FolderInfo.Usage);
			Assert.True(request.HasRequestedData);
			Assert.False(HostObjectVersionDataRequest.CreateEmpty(objectRequest).HasRequestedData);
			Assert.NotSame(request.HostObjectDataRequest, clone.HostObjectDataRequest);
		}

		[Fact]
		public void ObjectIdentitiesCompareWithAndWithoutVersion()
		{
			var v1 = new ObjectVersionIdentity("doc", "7", "1", 1);
			var v2 = new ObjectVersionIdentity("doc", "7", "2", 2);
			var latest = Latest.ObjectVersionIdentity("doc", "7");

			Assert.True(ObjectIdentity.EqualityComparer.Equals(v1, v2));
			Assert.False(ObjectVersionIdentity.EqualityComparer.Equals(v1, v2));
			Assert.Equal(v1, new ObjectVersionIdentity("doc", "7", "1", 1));
			Assert.True(latest.IsLatest);
			Assert.NotEqual<ObjectIdentity>(v1, latest);
			Assert.True(ObjectIdentity.Comparer.Compare(new ObjectIdentity("doc", "10"), new ObjectIdentity("folder", "1")) < 0);
		}

		[Fact]
		public void UnmanagedItemsCompareByRepositoryId()
		{
			var a = ObjID.Unmanaged(0, "conn", "item");
			var b = ObjID.Unmanaged(0, "conn", "item");
			var other = ObjID.Unmanaged(0, "conn2", "item");

			Assert.True(ObjID.EqualityComparer.Equals(a, b));
			Assert.False(ItemID.EqualityComparer.Equals(a, other));
			Assert.True(ItemID.EqualityComparer.Equals(new ObjID { Type = 0, ID = 5 }, new ObjID { Type = 1, ID = 5 }));
			Assert.False(ObjID.EqualityComparer.Equals(new ObjID { Type = 0, ID = 5 }, new ObjID { Type = 1, ID = 5 }));
		}

		[Fact]
		public void TimestampsCompareWithoutPosition()
		{
			var created = new DateTime(2026, 12, 10, 0, 0, 0, DateTimeKind.Utc);
			var a = new LogicalTimestamp(new LogicalTimestampString { CreatedAtUtc = created, Timestamp = "{\"a\":1}" });
			var b = new LogicalTimestamp(a);
			b.Value.String.Timestamp = "{\"a\":2}";

			Assert.True(a.Equals(b, LogicalTimestamp.TimestampComparison.OmitTimestamp));
			Assert.False(a.Equals(b, LogicalTimestamp.TimestampComparison.Full));
			Assert.Equal("{\"a\":1}", a.GetTimestampAsString());
			Assert.False(a.IsBaseline(LogicalTimestampType.ExternalConnectorString));
			Assert.True(LogicalTimestamp.Ignored().IsBaseline(LogicalTimestampType.ExternalConnectorString));
		}

		[Fact]
		public void ExternalObjectTypeConnectionStringNamesThePlugin()
		{
			ConnectionStringHelper.Split("{6E1F6A2A-5B4E-4D43-9A4C-2F0E6B1C7D10};Server=db;Database=items", out string guid, out string connection);

			Assert.Equal(new Guid("6E1F6A2A-5B4E-4D43-9A4C-2F0E6B1C7D10"), Guid.Parse(guid));
			Assert.Equal("Server=db;Database=items", connection);
		}

		private class NotSerializableException : Exception
		{
			public NotSerializableException() : base("no serialization")
			{
			}
		}

		[Fact]
		public void NonSerializableExceptionsAreReplacedForOtherDomains()
		{
			var original = new InvalidOperationException("outer", new NotSerializableException());

			Assert.True(HostExceptionHelper.HasNonSerializableException(original));
			var safe = HostExceptionHelper.ConvertToAppDomainSafeException(original);
			Assert.False(HostExceptionHelper.HasNonSerializableException(safe));
			Assert.Contains("no serialization", safe.InnerException.Message);
			Assert.StartsWith("Custom: outer", HostExceptionHelper.ToString(original, e => e is InvalidOperationException ? "Custom" : null));
		}

		[Fact]
		public void ConnectorErrorsKeepTheirTypeAcrossDomains()
		{
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			using (var stream = new System.IO.MemoryStream())
			{
				formatter.Serialize(stream, new CyviRel.Extensibility.ExternalRepositories.Exceptions.AccessDeniedException("denied"));
				stream.Position = 0;
				var copy = (CyviRel.Extensibility.ExternalRepositories.Exceptions.ConnectorException)formatter.Deserialize(stream);

				Assert.IsType<CyviRel.Extensibility.ExternalRepositories.Exceptions.AccessDeniedException>(copy);
				Assert.Equal(ErrorType.AccessDenied, copy.ErrorType);
				Assert.Equal("denied", copy.Message);
			}
		}

		[Fact]
		public void IdentitiesRoundTripInCrawlerPositions()
		{
			// Crawler positions are saved with DataContractJsonSerializer and handed back by the server.
			var position = new List<Identity> { new FolderIdentity("root/a"), new ObjectVersionIdentity("doc", "7", "3", 30), Latest.ObjectVersionIdentity("doc", "8") };
			var objVers = new List<ObjVer> { new ObjVer(ObjID.Unmanaged(0, "conn", "doc/7"), ObjVerVersion.Unmanaged("3", 30)) };

			var copy = JsonRoundTrip(position);
			var objVersCopy = JsonRoundTrip(objVers);

			Assert.Equal(position, copy);
			Assert.True(((ObjectVersionIdentity)copy[2]).IsLatest);
			Assert.True(ObjID.EqualityComparer.Equals(objVers[0], objVersCopy[0]));
			Assert.Equal(30, objVersCopy[0].Version.SortKey);
		}

		private static T JsonRoundTrip<T>(T value)
		{
			var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
			using (var stream = new System.IO.MemoryStream())
			{
				serializer.WriteObject(stream, value);
				stream.Position = 0;
				return (T)serializer.ReadObject(stream);
			}
		}

		[Fact]
		public void EqualSuggestionsAreGroupedRegardlessOfConfidence()
		{
			var suggestions = new List<MetadataSuggestion>
			{
				new TextValueMetadataSuggestion { Type = "City", DisplayValue = "Espoo", Confidence = 0.4 },
				new TextValueMetadataSuggestion { Type = "City", DisplayValue = "Espoo", Confidence = 0.9 },
				new TextValueMetadataSuggestion { Type = "Customer", DisplayValue = "Espoo" },
				new DateValueMetadataSuggestion { Type = "City", Year = 2026, Month = 1, Day = 2 },
			};

			var groups = suggestions.GroupBy(s => s, MetadataSuggestion.SuggestionValueComparer).ToList();

			Assert.Equal(3, groups.Count);
			Assert.Equal(2, groups[0].Count());
		}

		[Fact]
		public void OlderEnumNamesAliasTheirValueAndOtherValuesStayDistinct()
		{
			// 020 answers with either generation of names and maps through one switch per enum.
			Assert.Equal(CrawlerResponse.DataAvailability.Available, CrawlerResponse.DataAvailability.InitialDataAvailable);
			Assert.Equal(CrawlerResponse.DataAvailability.NotSet, CrawlerResponse.DataAvailability.NoDataAvailable);
			Assert.Equal(5, Enum.GetValues(typeof(CrawlerResponse.DataAvailability)).Cast<int>().Distinct().Count());

			Assert.Equal(IndexedDataType.Metadata, IndexedDataType.Version);
			Assert.Equal(IndexedDataType.FileData, IndexedDataType.FileDataOnly);
			Assert.Equal(IndexedDataType.Combined, IndexedDataType.Both);
			Assert.Equal(3, Enum.GetValues(typeof(IndexedDataType)).Cast<int>().Distinct().Count());
		}
	}
}
