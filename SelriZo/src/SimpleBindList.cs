/*
 * Holds a list of SimpleBind entries, each tying a control property to a source member, and
 * forwards start, suspend, update-source and resume calls to every entry in insertion order.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelriZo
{
    internal class SimpleBindList
    {
        /// <summary>
        /// The field is internal, so other code in the assembly can read or change the entries
        /// directly.
        /// </summary>
        internal List<SimpleBind> bindedControls = new List<SimpleBind>();

        public void Add(Control control, string property, object source, string member)
        {
            bindedControls.Add(new SimpleBind(control, property, source, member));
        }

        public void StartBind()
        {
            foreach (SimpleBind sb in bindedControls)
            {
                sb.StartBind();
            }
        }

        public void SuspendBind()
        {
            foreach (SimpleBind sb in bindedControls)
            {
                sb.SuspendBind();
            }
        }

        public void UpdateSource()
        {
            foreach (SimpleBind sb in bindedControls)
            {
                sb.UpdateSource();
            }
        }

        public void ResumeBind()
        {
            foreach (SimpleBind sb in bindedControls)
            {
                sb.ResumeBind();
            }
        }
    }
}
