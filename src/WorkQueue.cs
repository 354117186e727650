using System;
using System.Collections;
using System.Threading.Tasks;

/// <summary>
/// Runs work on a worker thread and hands its outcome to done on the main thread, in the frame
/// after the work has finished.
/// </summary>
public class WorkQueue : Singleton<WorkQueue>
{
    public class Response
    {
        public object result;
        public Exception error;
    }

    public static void Do(Func<object> work, Action<Response> done)
    {
        instance.StartCoroutine(Finish(Task.Run(work), done));
    }

    static IEnumerator Finish(Task<object> task, Action<Response> done)
    {
        while (!task.IsCompleted)
        {
            yield return null;
        }
        Response response = new Response();
        if (task.IsFaulted)
        {
            response.error = task.Exception.InnerException;
        }
        else
        {
            response.result = task.Result;
        }
        if (done != null)
        {
            done(response);
        }
    }
}
