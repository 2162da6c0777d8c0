/*
 * Bundles a task slot with its own cancellation source and token, so a caller can start work and
 * cancel it later.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ValteTo.Services
{
    public class TaskElement
    {
        public Task task;
        public CancellationTokenSource CancelTokenSource;
        public CancellationToken CancelToken;

        public TaskElement()
        {
            task = null;
            CancelTokenSource = new CancellationTokenSource();
            CancelToken = CancelTokenSource.Token;
        }
    }
}
