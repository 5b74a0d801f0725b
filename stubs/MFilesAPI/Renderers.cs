// Plain stand-ins for the document server's renderers, which are not rebuilt: PDF conversion (a one-page PDF with the
// file's name and, for a text file, its text), document comparison (a line diff as a data: URL), and thumbnails and icons
// (blank images of the asked size and format).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace MFilesAPI
{
	internal static class Renderers
	{
		internal static byte[] Pdf( string name, string text )
		{
			var lines = new[] { name }.Concat( text?.Split( '\n' ) ?? new string[ 0 ] )
				.Select( l => "(" + l.TrimEnd( '\r' ).Replace( "\\", "\\\\" ).Replace( "(", "\\(" ).Replace( ")", "\\)" ) + ") Tj T*" );
			string content = "BT /F1 12 Tf 14 TL 50 800 Td " + string.Join( " ", lines ) + " ET";
			var objects = new[]
			{
				"<</Type/Catalog/Pages 2 0 R>>", "<</Type/Pages/Kids[3 0 R]/Count 1>>",
				"<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</Font<</F1 4 0 R>>>>/Contents 5 0 R>>",
				"<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>", "<</Length " + content.Length + ">>stream\n" + content + "\nendstream"
			};
			// One byte a character (Latin-1), so the lengths are the byte offsets that the cross-reference table gives.
			var pdf = new StringBuilder( "%PDF-1.4\n" );
			var offsets = new List<int>();
			for( int i = 0; i < objects.Length; i++ )
			{
				offsets.Add( pdf.Length );
				pdf.Append( i + 1 ).Append( " 0 obj\n" ).Append( objects[ i ] ).Append( "\nendobj\n" );
			}
			int xref = pdf.Length;
			pdf.Append( "xref\n0 6\n0000000000 65535 f \n" );
			foreach( int offset in offsets )
				pdf.Append( offset.ToString( "D10" ) ).Append( " 00000 n \n" );
			pdf.Append( "trailer\n<</Size 6/Root 1 0 R>>\nstartxref\n" ).Append( xref ).Append( "\n%%EOF\n" );
			return Encoding.GetEncoding( 28591 ).GetBytes( pdf.ToString() );
		}

		// The lines of the first text left out ("- "), added ("+ ") or kept ("  "), by their longest common subsequence.
		internal static string Compare( byte[] first, byte[] second )
		{
			string[] a = Encoding.UTF8.GetString( first ).Split( '\n' ), b = Encoding.UTF8.GetString( second ).Split( '\n' );
			var common = new int[ a.Length + 1, b.Length + 1 ];
			for( int i = a.Length - 1; i >= 0; i-- )
				for( int j = b.Length - 1; j >= 0; j-- )
					common[ i, j ] = a[ i ] == b[ j ] ? common[ i + 1, j + 1 ] + 1 : Math.Max( common[ i + 1, j ], common[ i, j + 1 ] );
			var diff = new StringBuilder();
			for( int x = 0, y = 0; x < a.Length || y < b.Length; )
			{
				if( x < a.Length && y < b.Length && a[ x ] == b[ y ] )
				{
					diff.Append( "  " + a[ x++ ] + "\n" );
					y++;
				}
				else if( x < a.Length && ( y == b.Length || common[ x + 1, y ] >= common[ x, y + 1 ] ) )
					diff.Append( "- " + a[ x++ ] + "\n" );
				else
					diff.Append( "+ " + b[ y++ ] + "\n" );
			}
			return "data:text/plain;charset=utf-8;base64," + Convert.ToBase64String( Encoding.UTF8.GetBytes( diff.ToString() ) );
		}

		internal static byte[] Image( int width, int height, ImageFormat format )
		{
			using( var bitmap = new Bitmap( Math.Max( 1, width ), Math.Max( 1, height ) ) )
			using( var stream = new MemoryStream() )
			{
				bitmap.Save( stream, format );
				return stream.ToArray();
			}
		}

		// An object type's icon as the server stores it: an .ico file.
		internal static byte[] Icon()
		{
			using( var bitmap = new Bitmap( 32, 32 ) )
			using( var icon = System.Drawing.Icon.FromHandle( bitmap.GetHicon() ) )
			using( var stream = new MemoryStream() )
			{
				icon.Save( stream );
				return stream.ToArray();
			}
		}
	}
}
