/*
 * Stores and reads report, chart, SQL element, operation element and browse sequence definitions
 * that are kept as XML in the definitions table. Each MetierDefinitions instance works on one row
 * through the _Definitions table object that NewClass creates. The category of a piece of XML is
 * found by searching it for a tag string attached to each Category value. That category then picks
 * the type the XML is deserialized into when building descriptors, rewriting the UID or making a
 * report. Import overloads turn an object or raw XML into a FileDescriptor, store the content with
 * its MD5 and save the row. Static queries list descriptors with filters, and browse sequences are
 * cached in a shared dictionary that LoadBrowseDefinition must fill before GetParameBrowseSequence
 * can find anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ManagedReports;
using ManagedReports.Elements;

using ManagedReports.Params;

using CustomReports.Charts;
using CustomReports.Description;

using RepGestionBase;

using TemplateObjet;
using TemplateObjet.API;

using RepMetier;
using RepCommon;
using RepGestionSQL;
using IOLicence;

namespace norteRo.Metier.BaseSetup
{
	public class MetierDefinitions : CMetier
	{
		#region Categories
		/// <summary>
		/// Values are single bits, so a set of categories fits in one int and SQL filters test it
		/// with a bitwise AND, for example category &amp; 0x30 keeps both brick kinds.
		/// </summary>
		[Flags]
		public enum Category : Int32
		{
			[TagCategory("")]
			Divers = 0x1,
			[TagCategory("<EMEdition ")]
			Analyse = 0x2,
			[TagCategory("<CustomChartDesc ")]
			Graphique = 0x4,
			[TagCategory("<CustomReportDesc ")]
			Rapport = 0x8,
			[TagCategory("<EMSQLElement ")]
			Brique = 0x10,
			[TagCategory("<EMOperationElement ")]
			CalculBrique = 0x20,
			[TagCategory("<ParameBrowseSequenceXml ")]
			Browse = 0x40,
			/// <summary>
			/// All is 0x5F (95) and does not contain CalculBrique (0x20). ListFiles adds no
			/// category filter when it receives exactly this value.
			/// </summary>
			All = Divers | Analyse | Rapport | Graphique | Brique | Browse,
		}
		/// <summary>
		/// Holds the text searched for in definition XML. GetCategoryFromContentString skips an
		/// empty tag, so Divers is never detected from content.
		/// </summary>
		public class TagCategory : System.Attribute, IAttributeEnum{
			string _Tag = "";

			public TagCategory(string Tag) 
			{
				_Tag = Tag;
			}

			public TagCategory()
			{

			}

			public object Tag{
				get{
					return _Tag;
				}
			}

			/// <summary>
			/// Reads the TagCategory attribute placed on the given enum value and casts its Tag to
			/// string.
			/// </summary>
			public static string Return(Category Category){
				return (string)AttributeEnum<TagCategory>.Return(Category);
			}
		}
		#endregion Categories

		/// <summary>
		/// Immutable summary of one definitions row, built either from a ListFiles query row or
		/// from parsed content by ResolveFileDescription.
		/// </summary>
		public class FileDescriptor
		{
			// from table definitions
			public readonly string NoInterne;
			public readonly string UID;
			public readonly string Libelle;
			public readonly string Path;
			public readonly int Revision;
			public readonly string MD5;
			public readonly MetierDefinitions.Category Category;
			public readonly string Selector;
			public readonly string Profil;
			public readonly bool Protected;

			/// <summary>
			/// Argument order matters: ListFiles passes reader columns in exactly this order, so
			/// any change to the parameters must be mirrored there.
			/// </summary>
			internal FileDescriptor(string no_interne, string uid, string libelle, int revision, string path, MetierDefinitions.Category category,
				                    string md5, string selector, string creator, bool isProtected)
			{
				NoInterne = no_interne;
				
				UID = uid;
				Libelle = libelle;
				Revision = revision;
				Path = path;
				Category = category;
				MD5 = md5;
				Selector = selector;
				Profil = creator;
				Protected = isProtected;
			}

			public override string ToString()
			{
				return Libelle + "(" + UID + ")";
			}
		}

		/// <summary>
		/// Shared across all instances and threads. Every read and write goes through a lock on
		/// this same dictionary.
		/// </summary>
		static Dictionary<String, ParameBrowseSequence> DicParameBrowseSequence = new Dictionary<string, ParameBrowseSequence>();
	    /// <summary>
	    /// Set only in NewClass, so every accessor below depends on the base class having called
	    /// NewClass first.
	    /// </summary>
	    private TClassTable _Definitions;

		#region Conctructeur

		/// <summary>
		/// Sets two inherited CMetier settings for this table object before any load or save.
		/// </summary>
		public MetierDefinitions()
		{
			TransactionClient = false;
			RepPriorities = RepCommon.Constantes.RepPriorities.Normal;
		}

		#endregion Conctructeur

	    #region Heritage de CMetier

	    /// <summary>
	    /// Binds this instance to a single table, the one described by Ref_Definitions, and keeps a
	    /// reference for the accessors.
	    /// </summary>
	    protected override TClassTable[] NewClass(RepMetier.TClassTable Parent, RepMetier.CMetier.ContexteCMetier ContexteCMetier)
	    {
	        _Definitions = new TClassTable(Parent, new Ref_Definitions(), ContexteCMetier);
	        return new[] { _Definitions };
	    }

		#endregion

		#region Accesseurs
		/// <summary>
		/// Builds a descriptor from the current row. NoInterne comes from the nullable number, so
		/// an unsaved row yields an empty string there.
		/// </summary>
		public FileDescriptor GetDefinitionsFileDescriptor()
		{ 
			return new MetierDefinitions.FileDescriptor(
                GetDefinitionsNoDefinitions().ToString(),
				GetDefinitionsUID(),
				GetDefinitionsLibelle(),
				GetDefinitionsRevision(),
				GetDefinitionsPath(),
				GetDefinitionsCategory(),
				GetDefinitionsMD5(),
				GetDefinitionsSelector(),
				GetDefinitionsCreator(),
				GetDefinitionsIsProtected()
			);
		}

        /// <summary>
        /// -> no_interne, may be null
        /// </summary>
		public long? GetDefinitionsNoDefinitions()
		{ return (long?)_Definitions["no_definitions"]; }

		public string GetDefinitionsCreator()
		{ return (string)_Definitions["no_profil"]; }

		/// <summary>
		/// The flag columns are written as Int16 0 or 1 by the setters and read back through
		/// Convert.ToBoolean.
		/// </summary>
		public bool GetDefinitionsIsProtected()
		{ return Convert.ToBoolean(_Definitions["protected"]); }

		/// <summary>
		/// A direct unboxing cast, so it throws when the revision column is still null.
		/// IncDefinitionsRevision checks for that case first.
		/// </summary>
		public int GetDefinitionsRevision()
		{ return (int)_Definitions["revision"]; }

		public Category GetDefinitionsCategory()
		{ return (Category)_Definitions["category"]; }

		public string GetDefinitionsUID()
		{ return (string)_Definitions["uid"]; }

		public string GetDefinitionsDef()
		{ return (string)_Definitions["def"]; }

		/// <summary>
		/// Get definitions.def content
		/// </summary>
		public object GetDefinitionsObjectFromDef()
		{
			// Chooses the type from the tags found in the XML itself, not from the stored category
			// column that GetFileRemoteDesc uses.
			string content = (string)_Definitions["def"];
			MetierDefinitions.Category category = GetCategoryFromContentString(content);
			object retour = null;
			switch (category)
			{
				case Category.Analyse:
					retour = SerializableXml<EMEdition>.LoadFromXMLWithError(content);
					break;
				case Category.Graphique:
					retour = SerializableXml<CustomChartDesc>.LoadFromXMLWithError(content);
					break;
				case Category.Rapport:
					retour = SerializableXml<CustomReportDesc>.LoadFromXMLWithError(content);
					break;
				case Category.Brique:
					retour = EMSQLElement.FromXml(content);
					break;
                case Category.CalculBrique:
					retour = EMOperationElement.FromXml(content);
					break;
                case Category.Browse:
                    retour = SerializableXml<ParameBrowseSequenceXml>.LoadFromXML(content);
                    break;
				default: throw new NotImplementedException(LoadResources.LoadPack.Translate("Type de définition inconnu !"));
			}

			return retour;
		}

		public string GetDefinitionsLibelle()
		{ return (string)_Definitions["libelle"]; }

		public string GetDefinitionsPath()
		{ return (string)_Definitions["path"]; }

		public string GetDefinitionsSelector()
		{ return (string)_Definitions["selector"]; }

		public string GetDefinitionsMD5()
		{ return (string)_Definitions["md5"]; }

		public bool GetDefinitionsEnabled()
		{ return Convert.ToBoolean(_Definitions["enabled"]); }

		public bool GetDefinitionsQuarantaine()
		{ return Convert.ToBoolean(_Definitions["quarantaine"]); }

		/// <summary>
		/// Stored trimmed and lower case, so " Admin " is saved as "admin", which matches the
		/// no_profil equality filter in ListFiles.
		/// </summary>
		public void SetDefinitionsCreator(string profil)
		{ _Definitions["no_profil"] = profil.Trim().ToLower(); }

		public void SetDefinitionsRevision(int revision)
		{ _Definitions["revision"] = revision; }

		/// <summary>
		/// The first increment on a new row sets 0 instead of adding 1. After that, 0 becomes 1,
		/// then 2, and so on.
		/// </summary>
		public void IncDefinitionsRevision()
		{
			if (_Definitions["revision"] == null)
				_Definitions["revision"] = 0;
			else
				_Definitions["revision"] = GetDefinitionsRevision() + 1;
		}

		public void SetDefinitionsCategory(Category category)
		{ _Definitions["category"] = (int)category; }

		/// <summary>
		/// The UID goes through SimpleUID before it is stored. LoadFromDefinitions applies the same
		/// function to UID lookups, so both sides compare in the same form.
		/// </summary>
		public void SetDefinitionsUID(string uid)
		{ _Definitions["uid"] = FormatString.SimpleUID(uid); }

		/// <summary>
		/// Set definitions.uid and object{EMEdition, CustomChartDesc, CustomReportDesc, EMSQLElement}->EMEdition.Uid, CustomChartDesc.Id, EMSQLElement.UID
		/// </summary>
		public void SetDefinitionsContentUid(string uid)
		{
			// Parses the stored XML, changes only the identifier inside the object, then
			// serializes it back. The uid column and md5 are not touched, because def is assigned
			// directly rather than through SetDefinitionsDef.
			string content = (string)_Definitions["def"];
			MetierDefinitions.Category category = GetCategoryFromContentString(content);

			switch (category)
			{
				case Category.Analyse:
					EMEdition edition = SerializableXml<EMEdition>.LoadFromXMLWithError(content);
					edition.EditionUID = uid;
					_Definitions["def"] = edition.ToXml();
					break;
				case Category.Graphique:
					CustomChartDesc chart = SerializableXml<CustomChartDesc>.LoadFromXMLWithError(content);
					chart.Id = uid;
					_Definitions["def"] = chart.ToXml();
					break;
				case Category.Rapport:
					CustomReportDesc report = SerializableXml<CustomReportDesc>.LoadFromXMLWithError(content);
					report.Id = uid;
					_Definitions["def"] = report.ToXml();
					break;
				case Category.Brique:
					EMSQLElement brique = EMSQLElement.FromXml(content);
					brique.UID = uid;
					_Definitions["def"] = brique.ExportToXml();
					break;
				case Category.CalculBrique:
					EMOperationElement calcul = EMOperationElement.FromXml(content);
					calcul.UID = uid;
					_Definitions["def"] = calcul.ExportToXml();
					break;
                case Category.Browse:
                    ParameBrowseSequenceXml seq = SerializableXml<ParameBrowseSequenceXml>.LoadFromXML(content);
                    seq.ParameBrowseSequence.UID = uid;
                    _Definitions["def"] = seq.ToXml();
                    break;
				default: throw new NotImplementedException(LoadResources.LoadPack.Translate("Type de définition inconnu !"));
			}
		}

		/// <summary>
		/// Protected unless false is passed, and stored as 1 or 0.
		/// </summary>
		public void SetDefinitionsIsProtected(bool isProtected = true)
		{ _Definitions["protected"] = Convert.ToInt16(isProtected); }

		/// <summary>
		/// Null becomes an empty string so that the hash is always computed from a real string.
		/// </summary>
		public void SetDefinitionsDef(string def)
		{
			if (def == null)
				def = "";

			_Definitions["def"] = def;
			// The hash is taken over the UTF-8 bytes of the exact stored text, the same way
			// ResolveFileDescription computes it, so the two values can be compared.
			_Definitions["md5"] = Md5Hash.HexaHash(Encoding.UTF8.GetBytes(def));
		}

		/// <summary>
		/// The label is trimmed and lowercased like the creator. FileDescriptor.Libelle read back
		/// later is therefore already in lower case.
		/// </summary>
		public void SetDefinitionsLibelle(string libelle)
		{ _Definitions["libelle"] = libelle.Trim().ToLower(); }

		public void SetDefinitionsPath(string path)
		{ _Definitions["path"] = path; }

		public void SetDefinitionsEnabled(bool enabled)
		{ _Definitions["enabled"] = Convert.ToInt16(enabled); }

		public void SetDefinitionsSelector(string selector)
		{ _Definitions["selector"] = selector; }

		/// <summary>
		/// Copies label, path, revision, UID, category and selector only. Number, MD5, creator and
		/// protected flag are left for the caller to set, which the Import overloads do right after
		/// this call.
		/// </summary>
		public void SetDefinitionsFileDescriptor(FileDescriptor fileDesc)
		{
			SetDefinitionsLibelle(fileDesc.Libelle);
			SetDefinitionsPath(fileDesc.Path);
			SetDefinitionsRevision(fileDesc.Revision);
			SetDefinitionsUID(fileDesc.UID);
			SetDefinitionsCategory(fileDesc.Category);
			SetDefinitionsSelector(fileDesc.Selector);
		}

		#endregion

		#region import

		public static void Import(ContexteMetier ctx, CustomReportDesc customReport)
		{
			string content = customReport.ToXml();
			// A null result comes back only when the UID is null or empty. When the loaded row
			// already has a number, a new unsaved instance takes its place before the fields are
			// written.
			MetierDefinitions def = LoadFromDefinitions(ctx, customReport.Id);
			if (def != null)
			{
				if (def.GetDefinitionsNoDefinitions() != null)
					def = new MetierDefinitions();
			}

			// Unlike the other overloads, this one does not set the protected column.
			def.SetDefinitionsFileDescriptor(ResolveFileDescription(content));
			def.SetDefinitionsCreator("%nil%");
			def.SetDefinitionsDef(content);
			def.Sauvegarde(ctx, false);
		}

		public static void Import(ContexteMetier ctx, EMEdition managedReport)
		{
			// Changes the caller's object, so the ForceUpdate flag is set both in the stored XML
			// and on the instance that was passed in.
			managedReport.EMOptions |= ManagedReports.Constantes.EMEditionOptions.ForceUpdate;
			string content = managedReport.ToXml();

			MetierDefinitions def = LoadFromDefinitions(ctx, managedReport.EditionUID);
			if (def != null)
			{
				if (def.GetDefinitionsNoDefinitions() != null)
					def = new MetierDefinitions();
			}

			def.SetDefinitionsFileDescriptor(ResolveFileDescription(content));
			def.SetDefinitionsCreator("%nil%");
			def.SetDefinitionsDef(content);
			def.SetDefinitionsIsProtected(((managedReport.EMOptions & ManagedReports.Constantes.EMEditionOptions.IsProtected) > 0));
			def.Sauvegarde(ctx, false);
		}

		public static void Import(ContexteMetier ctx, EMElement elt)
		{
			string content = elt.ExportToXml();
			// Looks the element up by UID directly rather than through LoadFromDefinitions, so the
			// SimpleUID step is not applied to the lookup here.
			MetierDefinitions def = new MetierDefinitions();
			def.Load(ctx,
				new ChampWhere("definitions",
					string.Format("definitions.uid = '{0}'", FormatString.SqlEscape(elt.UID))));

			if (def == null)
				def = new MetierDefinitions();

			def.SetDefinitionsFileDescriptor(ResolveFileDescription(content));
			def.SetDefinitionsCreator("%nil%");
			def.SetDefinitionsDef(content);
			def.SetDefinitionsIsProtected(elt.Original);
			def.Sauvegarde(ctx, false);
		}

		/// <summary>
		/// The descriptor is computed once and used for both the lookup and the copied fields. When
		/// ForcedUid is given, it replaces the uid column after the copy while the XML keeps its
		/// own identifier.
		/// </summary>
		public static void Import(ContexteMetier ctx, string Xml, string ForcedUid = "")
		{
			FileDescriptor fileDesc = ResolveFileDescription(Xml);
			MetierDefinitions def = LoadFromDefinitions(ctx, fileDesc.UID);
			if (def != null)
			{
				if (def.GetDefinitionsNoDefinitions() != null)
					def = new MetierDefinitions();
			}

			def.SetDefinitionsFileDescriptor(fileDesc);
			def.SetDefinitionsCreator("%nil%");
			def.SetDefinitionsDef(Xml);
			def.SetDefinitionsIsProtected(fileDesc.Protected);
			if (ForcedUid != "")
				def.SetDefinitionsUID(ForcedUid);

			def.Sauvegarde(ctx, false);
		}

		#endregion

		#region Usine

		public static ManagedReport CreateReport(ContexteMetier ctx, string noOrUid, EMElementLibrary library = null)
		{
			// Accepts either a row number or a UID, which LoadFromDefinitions tells apart.
			return LoadFromDefinitions(ctx, noOrUid).CreateReport(ctx, library);
		}

		/// <summary>
		/// Create ManagedReport from Definition
		/// </summary>
        /// <param name="ctx">Contexte de données</param>
		/// <param name="library">Bibliothèque d'éléments à utiliser à la place de celle en session (si vide on utilise celle de la session)</param>
		/// <remarks>
		/// Type de contenu selon la catégorie :
		/// <list type="">
		///		<item>définitions.category = 2 -> EMEdition</item>
		///		<item>définitions.category = 4 -> CustomChartDesc</item>
		///		<item>définitions.category = 8 -> CustomReportDesc</item>
		///		<item>définitions.category = 16 -> EMSQLElement</item>
		///		<item>définitions.category = 32 -> EMOperationElement</item>
		///</list>
		/// </remarks>
		public ManagedReport CreateReport(ContexteMetier ctx, EMElementLibrary library = null)
		{
			// An empty definition gives null instead of a report.
			string def = GetDefinitionsDef();
			if (def == null || def == "")
				return null;

			ManagedReport repo = new ManagedReport(ctx, library);
			// The content is always read as EMEdition, whatever the category column says.
			repo.Parametres = SerializableXml<EMEdition>.LoadFromXMLWithError(def);
			// Passes the row number into the report parameters before loading, so the loaded
			// report knows which row it came from.
			repo.Parametres.No_Interne = GetDefinitionsNoDefinitions().ToString();
			repo.LoadReport(ctx.ProgressTraitment, null);

			return repo;
		}

		#endregion

		#region List

		/// <summary>
		/// Liste tous les rapports d'un profil
		/// </summary>
		/// <remarks>Attention l'ordre des colonnes correspond au constructeur de FileDescriptor</remarks>
		public static FileDescriptor[] ListFiles(
			ContexteMetier ctx,
			string no_profil = null,
			Category categories = Category.All,
			Boolean includeQuarantaine = false,
			string forLocation = null,
			string[] forSelector = null,
			string[] addUIDs = null)
		{
			List<FileDescriptor> files = new List<FileDescriptor>();

			StringBuilder sb = new StringBuilder();

			// The column order here decides the reader indices used below: 0 uid, 1 md5, 2
			// libelle, 3 revision, 4 path, 5 category, 6 selector, 7 no_profil, 8 no_definitions,
			// 9 protected.
			sb.Append("SELECT d.uid, d.md5, d.libelle, d.revision, d.path, d.category, d.selector, d.no_profil, d.no_definitions, d.protected FROM definitions AS d WHERE (");
			// uids imposes ( proprietes )
			if (addUIDs != null && addUIDs.Length > 0)
			{
				// Rows with these UIDs are joined by OR, so they pass the profile, selector,
				// category and location filters. They still face the quarantaine filter added
				// after the closing brackets.
				sb.Append("uid IN (");
				sb.Append(StringSQL.GenerationINCote(addUIDs));
				sb.Append(") OR ");
			}
			sb.Append("(true");
			// Rows with no owner are shared. Passing "abc" keeps rows where no_profil is NULL or
			// equal to 'abc'.
			if (no_profil != null && no_profil != "")
				sb.AppendFormat(" AND (no_profil IS NULL OR no_profil = '{0}')", FormatString.SqlEscape(no_profil));

			// Analyse rows pass whatever their selector is. Rows of other categories must have one
			// of the given selectors.
			if (forSelector != null && forSelector.Length > 0)
				sb.AppendFormat(" AND ((category & {0}) > 0 OR selector IN ({1}))", (int)Category.Analyse, StringSQL.GenerationINCote(forSelector));

			if (categories != Category.All)
				sb.AppendFormat(" AND (category & {0}) > 0", (int)categories);

			// The location subquery uses the given profile, or the session user's profile when
			// none is given.
			if (forLocation != null && forLocation != "")
				sb.AppendFormat(" AND no_definitions IN (SELECT mrp.no_definitions FROM mini_report_profil AS mrp WHERE mrp.no_profil = '{0}' AND mrp.location = '{1}')", FormatString.SqlEscape(no_profil != null && no_profil != "" ? no_profil : ctx.UserParams.No_Profil), FormatString.SqlEscape(forLocation));

			// Closes the inner "(true" group and then the outer group that began after WHERE.
			sb.Append("))");

			if (!includeQuarantaine)
				sb.Append(" AND quarantaine = 0");

			ctx.SQLReader(sb.ToString(), (d) =>
			{
				// Builds the descriptor in constructor order from the column indices listed for
				// the SELECT.
				files.Add(
					new FileDescriptor(
						d.DataReader.GetString(8),
						d.DataReader.GetString(0),
						d.DataReader.GetString(2),
						d.DataReader.GetInt32(3),
						d.DataReader.GetString(4),
						(Category)d.DataReader.GetInt32(5),
						d.DataReader.GetString(1),
						d.DataReader.GetString(6),
						d.DataReader.GetString(7),
						d.DataReader.GetBoolean(9)
					)
				);
			});

			return files.ToArray();
		}

		public static Dictionary<string, FileDescriptor> ListAllFilesByUID(ContexteMetier ctx)
		{
			Dictionary<string, FileDescriptor> dic = new Dictionary<string, FileDescriptor>();
			// Includes quarantined rows and every category, including CalculBrique, because
			// passing All adds no category filter.
			foreach (MetierDefinitions.FileDescriptor fileDesc in ListFiles(ctx, null, Category.All, true))
			{
				// When several rows share a UID, the row read last replaces the earlier ones.
				if (dic.ContainsKey(fileDesc.UID))
					dic[fileDesc.UID] = fileDesc;
				else
					dic.Add(fileDesc.UID, fileDesc);
			}
			return dic;
		}

		#endregion

		#region Get

		/// <summary>
		/// Return the category following the file content
		/// </summary>
		public static Category GetCategoryFromContentString(string content)
		{
			// Enum.GetValues returns the values in ascending order: Divers, Analyse, Graphique,
			// Rapport, Brique, CalculBrique, Browse, All. The first tag found wins, so XML that
			// contains both the Analyse and Rapport tags is classed as Analyse.
			foreach (Category category in Enum.GetValues(typeof(Category)))
			{
				string tag = TagCategory.Return(category);
				// A plain substring test, so a tag found anywhere in the text counts, even inside
				// nested content.
				if (tag != "" && tag != null && content.Contains(tag))
					return category;
			}

			throw new NotImplementedException(LoadResources.LoadPack.Translate("Type de définition inconnu !"));
		}

		/// <summary>
		/// Get RemoteFileDesc the content depending on category
		/// </summary>
		/// <returns>IRemoteFileDesc</returns>
		public IRemoteFileDesc GetFileRemoteDesc()
		{
			// Uses the stored category column, so it depends on SetDefinitionsCategory having
			// recorded the right value.
			switch (GetDefinitionsCategory())
			{
				case Category.Analyse:
					return SerializableXml<EMEdition>.LoadFromXMLWithError(GetDefinitionsDef());
				case Category.Graphique:
					return SerializableXml<CustomChartDesc>.LoadFromXMLWithError(GetDefinitionsDef());
				case Category.Rapport:
					return SerializableXml<CustomReportDesc>.LoadFromXMLWithError(GetDefinitionsDef());
				case Category.Brique:
					return EMSQLElement.FromXml(GetDefinitionsDef());
				case Category.CalculBrique:
					return EMOperationElement.FromXml(GetDefinitionsDef());
                case Category.Browse:
                    return SerializableXml<ParameBrowseSequenceXml>.LoadFromXML(GetDefinitionsDef());
				default:
					throw new NotImplementedException(LoadResources.LoadPack.Translate("Type de définition inconnu !"));
			}
		}

		/// <summary>
		/// Load FileDescriptor from definition content
		/// </summary>
		public static FileDescriptor ResolveFileDescription(string content)
		{
			// Fields that a category does not set keep these empty defaults. For example,
			// Graphique leaves the selector as "".
			string uid = "";
			string titre = "";
			string path = "";
			string md5 = "";
			string selector = "";
			bool isProtected = false;
			MetierDefinitions.Category category = GetCategoryFromContentString(content);
			switch (category)
			{
				case Category.Analyse:
					EMEdition managedReport = SerializableXml<EMEdition>.LoadFromXMLWithError(content);
					uid = managedReport.EditionUID;
					titre = managedReport.Title.Translate();
					path = managedReport.Path.Translate();
					// True only when the IsProtected bit is set in EMOptions.
					isProtected = (managedReport.EMOptions & ManagedReports.Constantes.EMEditionOptions.IsProtected) == ManagedReports.Constantes.EMEditionOptions.IsProtected;
					selector = managedReport.Selector;
					break;

				case Category.Graphique:
					CustomChartDesc chartDesc = SerializableXml<CustomChartDesc>.LoadFromXMLWithError(content);
					uid = chartDesc.Id;
					titre = chartDesc.Title == null ? "" : chartDesc.Title.Translate();
					path = chartDesc.Path == null ? "" : chartDesc.Path.Translate();
					// Charts, reports and browse sequences are always marked protected. Bricks
					// take the flag from Original instead.
					isProtected = true;
					break;

				case Category.Rapport:
					category = Category.Rapport;
					CustomReportDesc report = SerializableXml<CustomReportDesc>.LoadFromXMLWithError(content);
					uid = report.Id;
					titre = report.Title == null ? "" : report.Title.Translate();
					path = report.Path == null ? "" : report.Path.Translate();
					selector = report.SelectorName == null ? "" : report.SelectorName;
					isProtected = true;
					break;

				case Category.Brique:
					category = Category.Brique;
					EMSQLElement brique = EMSQLElement.FromXml(content);
					uid = brique.UID;
					titre = brique.Title == null ? "" : brique.Title.Translate();
					path = "";
					isProtected = brique.Original;
					break;

				case Category.CalculBrique:
					category = Category.CalculBrique;
					EMOperationElement calcul = EMOperationElement.FromXml(content);
					uid = calcul.UID;
					titre = calcul.Title == null ? "" : calcul.Title.Translate();
					path = "";
					isProtected = calcul.Original;
					break;

                case Category.Browse:
                    category = Category.Browse;
                    ParameBrowseSequenceXml seq = SerializableXml<ParameBrowseSequenceXml>.LoadFromXML(content);
                    uid = seq.ParameBrowseSequence.UID;
					// An empty GuidBrowse is filled from GuildBrowse so that the title, like the
					// cache key in LoadBrowseDefinition, is never left empty for that reason
					// alone.
					if (seq.ParameBrowseSequence.GuidBrowse == "")
						seq.ParameBrowseSequence.GuidBrowse = seq.ParameBrowseSequence.GuildBrowse;

					titre = seq.ParameBrowseSequence.GuidBrowse;
					path = "browse";
					isProtected = true;
                    break;

				default: throw new NotImplementedException(LoadResources.LoadPack.Translate("Type de définition inconnu !"));
			}

			// The same UTF-8 MD5 as SetDefinitionsDef, so a descriptor can be compared with a
			// stored row.
			md5 = Md5Hash.HexaHash(Encoding.UTF8.GetBytes(content));

			// No number, revision 0 and no creator, because parsed content carries none of these.
			return new FileDescriptor(null, uid, titre, 0, path, category, md5, selector, null, isProtected);
		}

		/// <summary>
		/// Load a definition with uid or no_interne
		/// </summary>
		public static MetierDefinitions LoadFromDefinitions(ContexteMetier Contexte, string NoOrUID)
		{
			if (NoOrUID == null || NoOrUID == "")
				return null;

			MetierDefinitions mt = new MetierDefinitions();
			
			// A value that starts with "{" or contains "-" is treated as a UID. Anything else,
			// such as "42", is matched against no_definitions.
			if (NoOrUID.StartsWith("{") || NoOrUID.Contains("-"))
				mt.Load(Contexte, new ChampWhere("definitions", string.Format("definitions.uid = '{0}'", FormatString.SqlEscape(FormatString.SimpleUID(NoOrUID)))));
			else
				mt.Load(Contexte, new ChampWhere("definitions", string.Format("definitions.no_definitions = '{0}'", FormatString.SqlEscape(NoOrUID))));

			return mt;
		}

        public static void LoadBrowseDefinition(ContexteMetier Contexte)
        {
			// The whole rebuild runs under the lock, so GetParameBrowseSequence waits and never
			// sees the dictionary half filled.
			lock(DicParameBrowseSequence)
			{
				DicParameBrowseSequence.Clear();
				// Reads every Browse row. Each row is parsed on its own, so one bad row does not
				// stop the others.
				Contexte.SQLReader(string.Format("SELECT def, revision FROM definitions WHERE category = {0}", (Int32)Category.Browse),
					(SQLReaderResult data) =>
					{
						ParameBrowseSequenceXml Sequence = null;
						int Revision;
						try
						{
							Sequence = SerializableXml<ParameBrowseSequenceXml>.LoadFromXML(data.DataReader.GetString(0));
						}
						catch (Exception ex)
						{
							// A row whose XML cannot be parsed is logged with its content and
							// skipped.
							Contexte.Logs.Warning(string.Format("Erreur de lecture des paramétres de browse :\n{0}\n{1}\n",
								data.DataReader.GetString(0), ex));
							return;
						}

						Revision = data.DataReader.GetInt32(1);
						// The dictionary is keyed by GuidBrowse, with the same GuildBrowse
						// fallback as ResolveFileDescription.
						if (Sequence.ParameBrowseSequence.GuidBrowse == "")
							Sequence.ParameBrowseSequence.GuidBrowse = Sequence.ParameBrowseSequence.GuildBrowse;

						if (DicParameBrowseSequence.ContainsKey(Sequence.ParameBrowseSequence.GuidBrowse))
						{
							// For duplicate keys the highest revision is kept. With equal
							// revisions, the row read first stays.
							if (DicParameBrowseSequence[Sequence.ParameBrowseSequence.GuidBrowse].Revision < Revision)
							{
								Sequence.ParameBrowseSequence.Revision = Revision;
								DicParameBrowseSequence[Sequence.ParameBrowseSequence.GuidBrowse] = Sequence.ParameBrowseSequence;
							}
						}
						else
						{
							// The revision comes from the table column, not from the XML, before
							// the sequence is cached.
							Sequence.ParameBrowseSequence.Revision = Revision;
							DicParameBrowseSequence.Add(Sequence.ParameBrowseSequence.GuidBrowse, Sequence.ParameBrowseSequence);
						}
					});
			}
        }

        public static ParameBrowseSequence GetParameBrowseSequence(String GUILD)
        {
			// Gives null both for an unknown key and when LoadBrowseDefinition has not yet run.
			lock (DicParameBrowseSequence)
			{
				if (DicParameBrowseSequence.ContainsKey(GUILD))
					return DicParameBrowseSequence[GUILD];
				else
					return null;
			}
				
        }

		#endregion

		public void Delete()
		{
			_Definitions.Delete();
		}

		#region Controle des info

        [ErreurAttribut("1 : Titre non défini\r\n                         2 : UID non défini\r\n                         3 : définitions non définie")]
		public override List<int> ListCheckData(ContexteMetier ContexteMetier)
		{
			// The codes match the ErreurAttribut text: 1 for no label, 2 for no UID, 3 for no
			// definition. An empty list means the row passes these checks.
			List<int> lst = new List<int>();
			if (GetDefinitionsLibelle() == "" || GetDefinitionsLibelle() == null)
				lst.Add(1);

			if (GetDefinitionsUID() == "" || GetDefinitionsUID() == null)
				lst.Add(2);

			if (GetDefinitionsDef() == "" || GetDefinitionsDef() == null)
				lst.Add(3);

			return lst;
		}
		#endregion Controle des info

		#region Ref Table
        private class Ref_Definitions : TRefTable
		{
			/// <summary>
			/// Binds the table object to the "definitions" table. The construction event gets an
			/// empty handler.
			/// </summary>
			public Ref_Definitions()
				: base("definitions")
			{
				EvConstruction += delegate {};
			}
        }
		#endregion Ref Table
	}
}
