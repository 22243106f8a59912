using System;
using System.Collections.Generic;

namespace Listes
{
    public partial class BrowseMem<T>
    {
        /// <summary>Appelée avec la liste avant chaque remplissage.</summary>
        public Action<List<T>> Action;

        /// <summary>Reconstruit la liste et choisit la ligne de l'objet Selection.</summary>
        public void GeneListeNonThread(T Selection) { GeneListe((object)Selection); }
    }
}
