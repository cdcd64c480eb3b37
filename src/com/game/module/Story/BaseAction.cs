/*
 * Base for story actions, with no-op defaults for running, stopping, updating, clearing and XML
 * parsing. Subclasses call Finish to set the finished flag, while skip only records that the
 * action was skipped. By default an action can be interrupted and has no manual switching.
 */
namespace Com.Game.Module.Story
{
    public class BaseAction : IParseNode
    {
        protected bool block;
        protected bool finished;
        protected bool isSkiped;

        protected virtual void Finish()
        {
            this.finished = true;
        }

        public virtual bool CanInterrupt
        {
            get
            {
                return true;
            }
        }

        public virtual bool IsSkiped
        {
            get
            {
                return this.isSkiped;
            }
        }

        public virtual bool MannualSwitch
        {
            get
            {
                return false;
            }
        }

        public virtual bool CanMannualSwitch
        {
            get
            {
                return false;
            }
        }

        public virtual void Run()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void skip()
        {
            this.isSkiped = true;
        }

        public virtual void AfterPlayed()
        {
        }

        /// <summary>
        /// Subclasses read their settings from the story XML node here; the base reads nothing.
        /// </summary>
        public virtual void ParseNode(XMLNode node)
        {
        }

        public virtual void Clear()
        {
        }

        public virtual void Update()
        {
        }
    }
}
