// Namespaces of libraries this repository does not hold, named only by using lines of the part.
namespace TemplateObjet.Primitives { }
namespace TemplateObjet.IO { }
namespace ralrifen_Systeme.Forms { }
