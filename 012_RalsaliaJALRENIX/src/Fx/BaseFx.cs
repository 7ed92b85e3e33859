using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX.Fx
{
    /// <summary>
    /// An effect: gets the context's events it listens to through Trigger and draws in Update while it listens to "draw".
    /// </summary>
    public abstract class BaseFx
    {
        protected DemoContext _context;
        public OpenTK.Vector3 position;

        public BaseFx(DemoContext context)
        {
            _context = context;
        }

        public abstract void Trigger(string eventname);

        public virtual void Update(long t)
        {
        }

        public void StopListen(string eventname)
        {
            _context.RemoveListener(this, eventname);
        }
    }
}
