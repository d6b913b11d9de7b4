namespace cytanor.font.type1.structs
{
    public class SubroutineEntry : java.lang.Object
    {
        private int id;

        private bool used;

        internal SubroutineEntry(int i)
        {
            this.id = i;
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
