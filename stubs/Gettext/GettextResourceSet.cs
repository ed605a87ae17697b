// Replacement for GNU.Gettext's GettextResourceSet, the base class of the msgfmt-generated l10n_*
// tables. .NET's ResourceSet no longer has the protected Table these classes fill, so it is here.
using System.Collections;
using System.Resources;

namespace GNU.Gettext
{
    public class GettextResourceSet : ResourceSet
    {
        /// msgid -> msgstr, filled by the generated ReadResources.
        protected Hashtable Table;

        public GettextResourceSet() : base() {}

        /// The translation of msgid, or null when the table has none.
        public override string GetString(string msgid)
        {
            // Table is refilled on every lookup in this stub, whereas the library's class fills it
            // once at construction.
            ReadResources();
            return Table == null ? null : Table[msgid] as string;
        }
    }
}
