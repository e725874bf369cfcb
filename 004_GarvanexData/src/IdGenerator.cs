/*
 * Hands out ids by counting down from the seed under a lock, so a seed of 0 gives -1, -2, and so
 * on.
 */
namespace Garvanex.Data
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// потокобезопасный генератор id
	/// </summary>
	public class IdGenerator
	{
		private int _id;
		private readonly object _idSyncLock = new object();

		public IdGenerator(int id)
		{
			_id = id;
		}

		public int GetNextId()
		{
			lock (_idSyncLock)
			{
				return --_id;
			}
		}
	}
}
