using LoadResources;
using PlugIns;
using Port;
using TemplateObjet.ParamsControl;

namespace ImpressionDirect
{
    /// <summary>
    /// Réglages de l'impression directe : les ports des imprimantes du poste (tickets, chèques, étiquettes Eltron).
    /// Plug-in sans entrée : il déclare ses paramètres et les applique quand le programme applique ceux de chaque plug-in.
    /// </summary>
    public class ParamIDirect : Plugin
    {
        /// <summary>Les imprimantes du poste, d'après les derniers paramètres appliqués.</summary>
        public static OptionIDirect OptionIDirect = new OptionIDirect();

        protected override string GetName() { return "ImpressionDirect"; }

        protected override PluginEntry[] GetEntries() { return new PluginEntry[0]; }

        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);
            Params.AddCategory(new ParamCategory("", "ImpressionDirect", LoadPack.Translate("Impression directe"), ""));
            Params.AddParam(new Param("ImpressionDirect", "PortTicket", LoadPack.Translate("Imprimante de tickets"), ParamType.PortCOM, new SerialiseurOption(), ParamLocation.POSE, LoadPack.Translate("Port de l'imprimante de tickets (ESC/POS)")));
            Params.AddParam(new Param("ImpressionDirect", "PortCheque", LoadPack.Translate("Imprimante de chèques"), ParamType.PortCOM, new SerialiseurOption(), ParamLocation.POSE, LoadPack.Translate("Port de l'imprimante des bons imprimés sur formulaire (aucun : l'imprimante de tickets)")));
            Params.AddParam(new Param("ImpressionDirect", "PortEltron", LoadPack.Translate("Imprimante d'étiquettes Eltron"), ParamType.PortCOMNoBauds, new SerialiseurOption(), ParamLocation.POSE, LoadPack.Translate("Port de l'imprimante d'étiquettes Eltron")));
            Params.AddParam(new Param("ImpressionDirect", "EltronBon", LoadPack.Translate("Etiquettes sur Eltron"), ParamType.BOOL, false, ParamLocation.POSE, LoadPack.Translate("Les étiquettes sont imprimées sur l'imprimante Eltron")));
        }

        public override void ApplyParams(IParamsValues Options)
        {
            base.ApplyParams(Options);
            TOptionPort Cheque = _Port(Options, "PortCheque");
            OptionIDirect = new OptionIDirect
            {
                PortTicket = new Ticket.TicketEpson(_Port(Options, "PortTicket")),
                PortCheque = Cheque.TypeDePort == TypeDePort.Aucun ? null : new Ticket.TicketEpson(Cheque),
                PortEltron = new Eltron.EltronBon(_Port(Options, "PortEltron")),
                EltronBon = Options.GetValue("EltronBon") != null && Options.GetBool("EltronBon"),
            };
        }

        /// <summary>Le port réglé sous ce nom (un réglage enregistré en XML est relu).</summary>
        private static TOptionPort _Port(IParamsValues Options, string Nom)
        {
            object V = Options.GetValue(Nom);
            SerialiseurOption S = V as SerialiseurOption ?? (V is string && (string)V != "" ? SerialiseurOption.LoadFromXML((string)V) : null);
            return S == null || S.OptionPort == null ? new OptionAucun() : S.OptionPort;
        }
    }

    /// <summary>Les imprimantes du poste.</summary>
    public class OptionIDirect
    {
        /// <summary>Imprimante de tickets (sans port réglé, elle refuse d'imprimer).</summary>
        public Ticket.TicketEpson PortTicket = new Ticket.TicketEpson(new OptionAucun());
        /// <summary>Imprimante des bons sur formulaire, null si aucune.</summary>
        public Ticket.TicketEpson PortCheque;
        public Eltron.EltronBon PortEltron = new Eltron.EltronBon(new OptionAucun());
        /// <summary>Les étiquettes sont imprimées sur l'Eltron plutôt qu'en planches.</summary>
        public bool EltronBon;
        public InformationEpson InformationEpson = new InformationEpson();
    }

    /// <summary>Caractéristiques de l'imprimante de tickets Epson (papier de 80 mm).</summary>
    public class InformationEpson
    {
        public class Largeur
        {
            /// <summary>Caractères par ligne en police A et en police B.</summary>
            public int PoliceA = 42, PoliceB = 56;
        }

        public Largeur LargeurTicket = new Largeur();
        public bool SupportCodeBarre = true;
    }
}
