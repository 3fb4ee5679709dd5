/*
 * Pairs one folder's deleter with its scheduler and tracks whether a run is in progress, which
 * Controller checks so that it does not start a second run of the same task.
 */
namespace ProDeletor
{
    class Task
    {
        public Deleter deleter;
        public Scheduler scheduler;
        private bool   running;

        public Task(string path)
        {
            deleter   = new Deleter(path);
            scheduler = new Scheduler();
            running   = false;
        }

        public void runTask()
        {
            running = true;
            deleter.runDelete();
            running = false;
        }

        public bool Running
        {
            get { return running; }
        }
    }
}
