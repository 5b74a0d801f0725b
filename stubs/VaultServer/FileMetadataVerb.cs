// Stand-in for the document server's file metadata sync: calls the file metadata updater (014) on Word and Excel files as the server does.
using System;
using System.IO;
using System.Linq;
using CyviRel.FileMetadataSync;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;
using MFilesAPI;
using W = DocumentFormat.OpenXml.Wordprocessing;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace VaultServer
{
	static class FileMetadataVerb
	{
		const string Usage = "usage: VaultServer filemetadata make <file.docx|file.xlsx> <name>...\n" +
			"       VaultServer filemetadata contains <file>\n" +
			"       VaultServer filemetadata update <object type> <object id> <source file> <destination file>\n" +
			"       VaultServer filemetadata update-fetched <object type> <object id> <source file> <destination file>\n" +
			"       VaultServer filemetadata settings <object type> <object id> <source file> <destination file> <configuration JSON>\n" +
			"  make writes a file that shows each name (e.g. CyviRel_P0) by a custom property and DOCPROPERTY field, or a defined name and a cell;\n" +
			"  the object is the latest version in the first vault of the server, signed in as the process's user.";

		public static int Run( string[] args )
		{
			var updater = new FileMetadataUpdater();
			switch( args.Length > 1 ? args[ 1 ] : "" )
			{
				case "make" when args.Length > 3:
					Make( args[ 2 ], args.Skip( 3 ).ToArray() );
					Show( args[ 2 ] );
					return 0;

				case "contains" when args.Length == 3:
					Console.WriteLine( "contains CyviRel properties: " + updater.ContainsCyviRelProperties( args[ 2 ], true ) );
					return 0;

				case "update" when args.Length == 6:
					Console.WriteLine( "updated: " + updater.UpdateFileMetadata( LogIn(), ObjVer( args ), args[ 4 ], args[ 5 ], true ) );
					Show( args[ 5 ] );
					return 0;

				case "update-fetched" when args.Length == 6:
					var properties = updater.GetProperties( LogIn(), ObjVer( args ) );
					Console.WriteLine( "updated: " + updater.UpdateFileMetadataFromProperties( LogIn(), properties, args[ 4 ], args[ 5 ], true ) );
					Show( args[ 5 ] );
					return 0;

				// The server reads the settings once; when an administrator changes them, it marks them dirty.
				case "settings" when args.Length == 7:
					Console.WriteLine( "updated: " + updater.UpdateFileMetadata( LogIn(), ObjVer( args ), args[ 4 ], args[ 5 ], true ) );
					Show( args[ 5 ] );
					var configuration = new NamedValues();
					configuration[ "configuration" ] = args[ 6 ];
					LogIn().NamedValueStorageOperations.SetNamedValues( MFNamedValueType.MFNamedValueTypeConfigurationID, "M-Files.Settings", configuration );
					Console.WriteLine( "settings changed in the vault; updated with the cached settings: " + updater.UpdateFileMetadata( LogIn(), ObjVer( args ), args[ 4 ], args[ 5 ], true ) );
					Show( args[ 5 ] );
					updater.MarkSettingsDirty();
					Console.WriteLine( "settings marked dirty; updated: " + updater.UpdateFileMetadata( LogIn(), ObjVer( args ), args[ 4 ], args[ 5 ], true ) );
					Show( args[ 5 ] );
					return 0;

				default:
					Console.Error.WriteLine( Usage );
					return 2;
			}
		}

		static Vault LogIn()
		{
			var server = new MFilesServerApplication();
			server.Connect( MFAuthType.MFAuthTypeLoggedOnWindowsUser );
			return server.GetVaults()[ 1 ].LogIn();
		}

		static ObjVer ObjVer( string[] args )
		{
			var objVer = new ObjVer();
			objVer.SetIDs( int.Parse( args[ 2 ] ), int.Parse( args[ 3 ] ), -1 );
			return objVer;
		}

		static void Make( string path, string[] names )
		{
			if( Path.GetExtension( path ).ToLowerInvariant() == ".xlsx" )
			{
				using( var doc = SpreadsheetDocument.Create( path, SpreadsheetDocumentType.Workbook ) )
				{
					var workbook = doc.AddWorkbookPart();
					var sheet = workbook.AddNewPart<WorksheetPart>();
					sheet.Worksheet = new S.Worksheet( new S.SheetData( names.Select( ( name, i ) => new S.Row(
						new S.Cell( new S.CellFormula( name ), new S.CellValue( "" ) ) { CellReference = "A" + ( i + 1 ) } ) { RowIndex = (uint)i + 1 } ) ) );
					workbook.Workbook = new S.Workbook( new S.Sheets( new S.Sheet { Name = "Sheet1", SheetId = 1, Id = workbook.GetIdOfPart( sheet ) } ),
						new S.DefinedNames( names.Select( name => new S.DefinedName( "\"\"" ) { Name = name } ) ) );
				}
				return;
			}
			using( var doc = WordprocessingDocument.Create( path, WordprocessingDocumentType.Document ) )
			{
				doc.AddMainDocumentPart().Document = new W.Document( new W.Body( names.Select( name => new W.Paragraph( new W.Run( new W.Text( name + ": " ) { Space = SpaceProcessingModeValues.Preserve } ),
					new W.Run( new W.FieldChar { FieldCharType = W.FieldCharValues.Begin } ), new W.Run( new W.FieldCode( " DOCPROPERTY " + name + " " ) ),
					new W.Run( new W.FieldChar { FieldCharType = W.FieldCharValues.Separate } ), new W.Run( new W.Text( "" ) ),
					new W.Run( new W.FieldChar { FieldCharType = W.FieldCharValues.End } ) ) ) ) );
				doc.AddCustomFilePropertiesPart().Properties = new Properties( names.Select( ( name, i ) => new CustomDocumentProperty( new VTLPWSTR( "" ) )
					{ FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = i + 2, Name = name } ) );
			}
		}

		// Re-opens the file and prints what it holds: custom properties and the text of the body, or defined names and cell values.
		static void Show( string path )
		{
			if( !File.Exists( path ) )
			{
				Console.WriteLine( "  (no file written: " + path + ")" );
				return;
			}
			if( Path.GetExtension( path ).ToLowerInvariant().StartsWith( ".xl" ) )
			{
				using( var doc = SpreadsheetDocument.Open( path, false ) )
				{
					foreach( var name in doc.WorkbookPart.Workbook.DefinedNames?.Elements<S.DefinedName>() ?? Enumerable.Empty<S.DefinedName>() )
						Console.WriteLine( "  name " + name.Name + " = " + name.Text );
					foreach( var cell in doc.WorkbookPart.WorksheetParts.SelectMany( p => p.Worksheet.Descendants<S.Cell>() ) )
						Console.WriteLine( "  cell " + cell.CellReference + " =" + cell.CellFormula?.Text + " -> " + cell.CellValue?.Text );
				}
				return;
			}
			using( var doc = WordprocessingDocument.Open( path, false ) )
			{
				foreach( var property in doc.CustomFilePropertiesPart?.Properties.Elements<CustomDocumentProperty>() ?? Enumerable.Empty<CustomDocumentProperty>() )
					Console.WriteLine( "  property " + property.Name + " = " + property.FirstChild?.InnerText + " (" + property.FirstChild?.LocalName + ")" );
				foreach( var variable in doc.MainDocumentPart.DocumentSettingsPart?.Settings.Descendants<W.DocumentVariable>() ?? Enumerable.Empty<W.DocumentVariable>() )
					Console.WriteLine( "  variable " + variable.Name + " = " + variable.Val );
				foreach( var paragraph in doc.MainDocumentPart.Document.Body.Elements<W.Paragraph>() )
					Console.WriteLine( "  text " + string.Concat( paragraph.Descendants<W.Text>().Select( t => t.Text ) ) );
			}
		}
	}
}
