/*
 * Lets callers add already loaded Cecil assemblies to the resolver's known set.
 */
using Mono.Cecil;

public sealed class AssemblyResolver : DefaultAssemblyResolver
{
  public void AddAssembly(AssemblyDefinition assembly)
  {
    base.RegisterAssembly(assembly);
  }
}
