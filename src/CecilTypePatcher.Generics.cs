/*
 * The generic parameter half of CecilTypePatcher: a type's parameters come from its generic
 * container, a method's one by one from its container's tiles. Each parameter is added before its
 * constraints are imported, so a constraint that names the parameter itself resolves to it.
 */
using System.Linq;
using Mono.Cecil;

internal static partial class CecilTypePatcher
{
    private static void CreateGenericParameters(MemberNode node, TypeDefinition typeDef)
    {
        if (node.GenericContainerIndex < 0 || typeDef.HasGenericParameters)
        {
            return;
        }
        var context = new TypeConstraintContext { Type = typeDef };
        context.ConstraintConverter = context.CreateGenericConstraint;
        foreach (var entry in SymbolLoader.Layout.parameters[node.GenericContainerIndex].GetTiles())
        {
            var parameter = new GenericParameter(entry.Name, typeDef) { Attributes = (GenericParameterAttributes)entry.Flags };
            typeDef.GenericParameters.Add(parameter);
            foreach (var constraint in entry.GetConstraints().Select(context.ConstraintConverter))
            {
                parameter.Constraints.Add(constraint);
            }
        }
    }

    private sealed partial class MethodConstraintContext
    {
        internal void AddGenericParameter(ArchiveEntry entry)
        {
            ConstraintConverter ??= CreateGenericConstraint;
            var parameter = new GenericParameter(entry.Name, Method) { Attributes = (GenericParameterAttributes)entry.Flags };
            Method.GenericParameters.Add(parameter);
            foreach (var constraint in entry.GetConstraints().Select(ConstraintConverter))
            {
                parameter.Constraints.Add(constraint);
            }
        }
    }
}
