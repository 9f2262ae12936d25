/*
 * States a context moves through, including run, suspend, resume and exit requests.
 */
namespace Mellavia
{

public enum ContextState
{
    READY,
    REQUEST_RUN,
    RUNNING,
    REQUEST_SUSPEND,
    SUSPEND,
    REQUEST_RESUME,
    REQUEST_EXIT,
    FINISHED,
}


}
