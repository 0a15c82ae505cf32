/*
 * Declares one callback that receives the new locale string.
 */
using Zenmetor.AsyncOperations;
using Zenmetor.AsyncOperations.Coroutines;

namespace Zenmetor.Localization
{
	public interface ILocaleListener
	{
		void HandleLocaleChanged(string locale);
	}    
}
