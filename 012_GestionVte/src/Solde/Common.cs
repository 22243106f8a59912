// Namespace of a product library (not in this repository) that PlanSolde imports; declared empty in this assembly, as 021 does,
// so that no shared assembly holds a global Common beside 021's Common alias in 011.
namespace Common { }
