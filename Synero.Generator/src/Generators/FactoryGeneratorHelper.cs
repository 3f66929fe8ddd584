/*
 * Turns entity metadata into text fragments for generated PHP code: quoted lists of cache
 * dependencies and flags, nested array( ... ) blocks describing fields, search fields and lists,
 * and PHP type names for attributes. Each builder appends entries with a trailing separator and
 * then strips the tail with TrimEnd over the shared trim characters. The methods are extension
 * methods that share no state besides that character set, and only GenerateSearch changes its
 * input.
 */
using System;
using System.Text;
using LORDATIA.Shared.Model;
using Synero.Generator.Model;
using LORDATIA.Shared.Helpers;
using Attribute = LORDATIA.Shared.Model.Attribute;

namespace Synero.Generator.Generators
{
	public static class FactoryGeneratorHelper
	{
		/// <summary>
		/// Holds comma, space and the newline characters; TrimEnd removes any trailing run of
		/// these, so the last entry's separator goes away whichever of them it ends with.
		/// </summary>
		private static readonly char[] trim = ( ", " + Environment.NewLine ).ToCharArray();

		public static String GenerateCacheDependencies(this SyneroEntity ee)
		{
			// Null or empty gives an empty string. Otherwise the text is split on single spaces,
			// so "users roles" becomes " 'users', 'roles' ", padded by one space on each side.
			if ( String.IsNullOrEmpty( ee.CacheDependencies ) )
			{
				return "";
			}
			StringBuilder result = new StringBuilder();
			string[] dependencies = ee.CacheDependencies.Split( new[] { ' ' } );

			if ( dependencies.Length > 0 )
			{
				foreach ( string dependency in dependencies )
				{
					result.AppendFormat( "'{0}', ", dependency );
				}
			}

			return String.Format( " {0} ", result.ToString().TrimEnd( trim ) );
		}

		public static String GenerateFlags( this Entity entity )
		{
			StringBuilder result = new StringBuilder();
			foreach ( EFlag f in entity.Flags )
			{
				// Each flag is written as a key mapped to itself, e.g. flags A and B give 'A' =>
				// 'A', 'B' => 'B'.
				result.AppendFormat( "'{0}' => '{0}', ", f );
			}
			return result.ToString().TrimEnd( trim );
		}

		public static String GenerateFields( this Entity entity )
		{
			StringBuilder result = new StringBuilder();
			// Output starts with a line break and four indent levels. Each attribute closes with
			// its parenthesis on its own line followed by a comma, so the next key follows that
			// comma, and the final comma is trimmed.
			result.AppendLine();
			result.AppendFormat( "{0}", Formatter.GetIndentString( 4 ) );
			String value;
			foreach ( Attribute a in entity.Attributes )
			{
				result.AppendFormat( "'{0}' => array({1}", a.Name, Environment.NewLine );
				result.AppendFormat( "{0}'name'          => '{1}'{2}", Formatter.GetIndentString( 5 ), a.Name, Environment.NewLine );
				// The field type is written unquoted, by its enum name.
				result.AppendFormat( "{0}, 'type'        => {1}{2}", Formatter.GetIndentString( 5 ), a.FieldType, Environment.NewLine );
				value = a.DefaultValue;
				// String defaults are single-quoted and date-time defaults are wrapped in a
				// Convert::ToDateTime call; the value is emitted further down only when
				// DefaultValue is not null.
				switch ( a.FieldType )
				{
					case EFieldType.TYPE_STRING:
						value = String.Format( "'{0}'", value );
						break;
					case EFieldType.TYPE_DATETIME:
						value = String.Format( "Convert::ToDateTime( '{0}' )", value );
						break;
					default:
						value = String.Format( "{0}", value );
						break;
				}

				if ( !String.IsNullOrEmpty( a.ComplexType ) )
				{
					result.AppendFormat( "{0}, 'complexType' => '{1}'{2}", Formatter.GetIndentString( 5 ), a.ComplexType, Environment.NewLine );
				}

				if ( a.DefaultValue != null )
				{
					result.AppendFormat( "{0}, 'default'     => {1}{2}", Formatter.GetIndentString( 5 ), value, Environment.NewLine );
				}

				// Min and max appear only when positive, so a zero or negative bound is left out.
				if ( a.MinValue > 0 )
				{
					result.AppendFormat( "{0}, 'min'         => {1}{2}", Formatter.GetIndentString( 5 ), a.MinValue, Environment.NewLine );
				}

				if ( a.MaxValue > 0 )
				{
					result.AppendFormat( "{0}, 'max'         => {1}{2}", Formatter.GetIndentString( 5 ), a.MaxValue, Environment.NewLine );
				}

				// Nullable is written only when it differs from No, so No stays the implied
				// default.
				if ( a.Nullable != ENullableType.No )
				{
					result.AppendFormat( "{0}, 'nullable'    => '{1}'{2}", Formatter.GetIndentString( 5 ), a.Nullable, Environment.NewLine );
				}

				// Key is written only when true, and updatable and addable only when false.
				if ( a.Key )
				{
					result.AppendFormat( "{0}, 'key'         => true{1}", Formatter.GetIndentString( 5 ), Environment.NewLine );
				}

				if ( !a.Updatable )
				{
					result.AppendFormat( "{0}, 'updatable'   => false{1}", Formatter.GetIndentString( 5 ), Environment.NewLine );
				}

				if ( !a.Addable )
				{
					result.AppendFormat( "{0}, 'addable'     => false{1}", Formatter.GetIndentString( 5 ), Environment.NewLine );
				}

				if ( a.ForeignKey != null )
				{
					result.AppendFormat( "{0}, 'foreignKey'  => '{1}'{2}", Formatter.GetIndentString( 5 ), a.ForeignKey, Environment.NewLine );
				}

				if ( a.SearchType != ESearchType.SEARCHTYPE_NOT_APPLICABLE )
				{
					result.AppendFormat( "{0}, 'searchType'  => {1}{2}", Formatter.GetIndentString( 5 ), a.SearchType,
										 Environment.NewLine );
				}


				result.AppendFormat( "{0}){1}", Formatter.GetIndentString( 4 ), Environment.NewLine );
				result.AppendFormat( "{0},", Formatter.GetIndentString( 4 ) );
			}
			return result.ToString().TrimEnd( trim );
		}

		public static String GenerateSearch( this Entity entity )
		{
			StringBuilder result = new StringBuilder();
			result.AppendLine();
			result.AppendFormat( "{0}", Formatter.GetIndentString( 4 ) );
			String value;
			foreach ( Attribute a in entity.Search )
			{
				// Fills a missing DbName from Name on the entity's own attribute, a change that
				// outlasts this call; the array key keeps Name while 'name' gets DbName.
				if( String.IsNullOrEmpty(a.DbName) ) a.DbName = a.Name;

				result.AppendFormat( "'{0}' => array({1}", a.Name, Environment.NewLine );
				result.AppendFormat( "{0}'name'         => '{1}'{2}", Formatter.GetIndentString( 5 ), a.DbName, Environment.NewLine );
				result.AppendFormat( "{0}, 'type'       => {1}{2}", Formatter.GetIndentString( 5 ), a.FieldType, Environment.NewLine );
				value = a.DefaultValue;
				switch ( a.FieldType )
				{
					case EFieldType.TYPE_STRING:
						value = String.Format( "'{0}'", value );
						break;
					case EFieldType.TYPE_DATETIME:
						value = String.Format( "Convert::ToDateTime( '{0}' )", value );
						break;
					default:
						value = String.Format( "{0}", value );
						break;
				}

				if ( a.DefaultValue != null )
				{
					result.AppendFormat( "{0}, 'default'    => {1}{2}", Formatter.GetIndentString( 5 ), value, Environment.NewLine );
				}

				if ( a.SearchType != ESearchType.SEARCHTYPE_NOT_APPLICABLE )
				{
					result.AppendFormat( "{0}, 'searchType' => {1}{2}", Formatter.GetIndentString( 5 ), a.SearchType,
										 Environment.NewLine );
				}

				result.AppendFormat( "{0}){1}", Formatter.GetIndentString( 4 ), Environment.NewLine );
				result.AppendFormat( "{0},", Formatter.GetIndentString( 4 ) );
			}
			return result.ToString().TrimEnd( trim );
		}

		public static String GenerateLists( this Entity entity )
		{
			StringBuilder result = new StringBuilder();
			result.AppendLine();
			result.AppendFormat( "{0}", Formatter.GetIndentString( 4 ) );
			foreach ( Attribute a in entity.Lists )
			{
				result.AppendFormat( "'{0}' => array({1}", a.Name, Environment.NewLine );
				// Unlike GenerateSearch there is no DbName fallback, and ForeignKey is written
				// even when null or empty, giving an empty quoted string.
				result.AppendFormat( "{0}'name'         => '{1}'{2}", Formatter.GetIndentString( 5 ), a.DbName, Environment.NewLine );
				result.AppendFormat( "{0}, 'foreignKey' => '{1}'{2}", Formatter.GetIndentString( 5 ), a.ForeignKey, Environment.NewLine );


				result.AppendFormat( "{0}){1}", Formatter.GetIndentString( 4 ), Environment.NewLine );
				result.AppendFormat( "{0},", Formatter.GetIndentString( 4 ) );
			}
			return result.ToString().TrimEnd( trim );
		}

		public static string ToPhpType(this Attribute attribute, bool asArray, bool useForceBaseTypes)
		{
			string result = string.Empty;
			// A set foreign key becomes the type name unless useForceBaseTypes asks for the base
			// type of FieldType. Date, time and date-time all map to DateTimeWrapper, and a type
			// not listed leaves an empty string.
			if ( string.IsNullOrEmpty( attribute.ForeignKey ) || useForceBaseTypes )
			{
				switch ( attribute.FieldType )
				{
					case EFieldType.TYPE_STRING:
						result = "string";
						break;
					case EFieldType.TYPE_INTEGER:
						result = "int";
						break;
					case EFieldType.TYPE_FLOAT:
						result = "float";
						break;
					case EFieldType.TYPE_BOOLEAN:
						result = "bool";
						break;
					case EFieldType.TYPE_DATETIME:
					case EFieldType.TYPE_DATE:
					case EFieldType.TYPE_TIME:
						result = "DateTimeWrapper";
						break;
					case EFieldType.TYPE_ARRAY:
						result = "array";
						break;
				}
			}
			else
			{
				result = attribute.ForeignKey;
			}
			// Example: ForeignKey "Customer" with asArray true gives Customer[]; an unlisted type
			// with asArray gives just [].
			if ( asArray )
			{
				result += "[]";
			}
			return result;
		}
	}
}
