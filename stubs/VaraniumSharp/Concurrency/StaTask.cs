// Stand-in for VaraniumSharp's StaTask (VaraniumSharp is not served here).
namespace VaraniumSharp.Concurrency;

public static class StaTask
{
    /// <summary>
    ///     Runs the work on a new single-threaded apartment thread (on Windows; elsewhere on a plain thread). The
    ///     returned task ends when the work's own task does, with its exception if it fails.
    /// </summary>
    public static Task Run(Func<Task> work)
    {
        var completion = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var thread = new Thread(() =>
        {
            try
            {
                work().GetAwaiter().GetResult();
                completion.SetResult();
            }
            catch (Exception e)
            {
                completion.SetException(e);
            }
        })
        {
            IsBackground = true
        };
        if (OperatingSystem.IsWindows())
        {
            thread.SetApartmentState(ApartmentState.STA);
        }

        thread.Start();
        return completion.Task;
    }
}
