/*
 * Holds an entry's number in registration order and a used flag that starts false and, once set by
 * MarkUsed, is never cleared.
 */
namespace cytanor.font.type1.structs
{
    public class SubroutineEntry : java.lang.Object
    {
        private int id;

        private bool used;

        internal SubroutineEntry(int id)
        {
            this.id = id;
        }

        internal virtual int GetId()
        {
            return this.id;
        }

        internal virtual void MarkUsed()
        {
            this.used = true;
        }

        internal virtual bool IsUsed()
        {
            return this.used;
        }
    }
}
