/*
 * Runs a command only when it is non-null and its CanExecute accepts the parameter; otherwise
 * returns silently.
 */
using System.Windows.Input;

namespace CSM.Common.Extensions
{
	public static class CommandExtensions
	{
		public static void SafeExecute(this ICommand command, object paramter)
		{
			if(command==null)
				return;

			if(!command.CanExecute(paramter))
				return;

			command.Execute(paramter);
		}
	}
}
