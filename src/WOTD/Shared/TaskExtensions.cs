/*
 * Task extensions: Forget drops a task without awaiting it, and TimeoutAfter yields default(T)
 * when the task takes longer than the given milliseconds.
 */
using System.Threading.Tasks;

namespace Wotd.Shared
{
	internal static class TaskExtensions
	{
		public static void Forget(this Task task)
		{
		}

		public static async Task<T> TimeoutAfter<T>(this Task<T> task, int millisecondsTimeout)
		{
			var completedTask = await Task.WhenAny(task, Task.Delay(millisecondsTimeout));
			if (completedTask == task)
			{
				return await task;
			}

			return default(T);
		}
	}
}
