/*
 * Repeatable attribute for classes and properties that pairs a service type with an implementation
 * type and its constructor arguments. The constructor rejects any implementation that is not
 * assignable to IService. CreateInstance then builds one through Activator with the stored
 * arguments.
 */
using System;
using System.Collections;
using System.Globalization;
using App;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
public sealed class ServiceAttribute : Attribute
{
    private readonly object[] arguments;
    private readonly Type serviceType;
    private readonly Type implementationType;

    public ServiceAttribute(Type serviceType, Type implementationType, params object[] arguments)
    {
        if (!typeof(IService).IsAssignableFrom(implementationType))
        {
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, ResourceText2.Message07(), implementationType.Name));
        }
        this.serviceType = serviceType;
        this.implementationType = implementationType;
        this.arguments = arguments;
    }

    public IEnumerable GetArguments()
    {
        return arguments;
    }

    public Type GetServiceType()
    {
        return serviceType;
    }

    public Type GetImplementationType()
    {
        return implementationType;
    }

    public IService CreateInstance()
    {
        object instance = null;
        // Any exception during construction is swallowed, so a missing or throwing constructor
        // makes this return null instead of failing.
        try
        {
            instance = Activator.CreateInstance(GetImplementationType(), arguments);
        }
        catch
        {
        }
        return (IService)instance;
    }
}
