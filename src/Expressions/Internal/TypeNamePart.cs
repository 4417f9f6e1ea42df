/*
 * Wraps a single string in a public, writable field.
 */
namespace Galbenia.Expressions.Internal {
	internal class TypeNamePart
	{
        public string part;
		public TypeNamePart(string part)
		{
			this.part = part;		
		}
	}
}
