/*
 * Base lookup whose Get returns an empty string for every tag unless overridden.
 */
namespace Dallerex.Localization
{
	public abstract class TextProviderBase
	{	
		public virtual string Get (string tag)
		{
			return "";
		}
	}
}
