/*
 * Copies the public properties of a presenter object onto a new T. FlatPropertyAttribute can route
 * a property into a nested object path or onto a different property name. Convert walks each
 * property of the runtime type and resolves the target object through GetOrConstructPath. It then
 * requires a same-named, same-typed target property before assigning the value.
 */
using System;
using System.Reflection;

namespace Tallarel.Core.Domain.Model.Utils
{
  public class FlatPropertyAttribute : Attribute
  {
    public string DestinationName;
    public string Path;

    public FlatPropertyAttribute(string path)
    {
      Path = path;
    }
  }

  public class FlatPresenter<T> where T : new()
  {
    public T Convert()
    {
      var destination = new T();

      var properities = GetType().GetProperties();
      foreach (var property in properities)
      {
        var value = property.GetValue(this, null);

        var pathAttribute = property.GetCustomAttribute<FlatPropertyAttribute>();

        // A property marked with path "Address.City" is written onto destination.Address.City.
        // Each null object along the dotted path is created and attached first.
        var destinationObject = pathAttribute == null || string.IsNullOrEmpty(pathAttribute.Path)
          ? destination
          : GetOrConstructPath(destination, pathAttribute.Path);
        var propertyName = pathAttribute == null || string.IsNullOrEmpty(pathAttribute.DestinationName)
          ? property.Name
          : pathAttribute.DestinationName;

        var destinationProperty = destinationObject.GetType().GetProperty(propertyName);
        // Types must match exactly, so a derived or nullable-versus-plain type throws
        // ArgumentException.
        if (destinationProperty == null || destinationProperty.PropertyType != property.PropertyType)
          throw new ArgumentException(destinationObject.GetType().Name + " has no property " + propertyName +
                                      " of type " +
                                      property.PropertyType.Name);

        destinationProperty.SetValue(destinationObject, property.GetValue(this, null), null);
      }
      return destination;
    }

    private object GetOrConstructPath(object destinationObject, string propertyPath)
    {
      object GetOrContructObject(object objectOwner, string objectPropertyName)
      {
        var objectProperty = objectOwner.GetType().GetProperty(objectPropertyName);
        var objectInstance = objectProperty.GetValue(objectOwner, null);

        if (objectInstance == null)
        {
          // Each intermediate property type needs a public parameterless constructor, or Activator
          // throws.
          objectInstance = Activator.CreateInstance(objectProperty.PropertyType);
          objectProperty.SetValue(objectOwner, objectInstance);
        }

        return objectInstance;
      }

      var owner = destinationObject;
      var properties = propertyPath.Split('.');
      for (var i = 0; i < properties.Length; i++)
        owner = GetOrContructObject(owner, properties[i]);

      return owner;
    }
  }
}
