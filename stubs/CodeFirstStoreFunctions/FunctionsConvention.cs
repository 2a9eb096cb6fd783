// Stand-in for CodeFirstStoreFunctions (not served): a Code First store model convention that turns the
// [DbFunction] methods of a type into database functions of the model. A method returning a primitive
// becomes a scalar store function (namespace "CodeFirstDatabaseSchema", callable in LINQ); a method
// returning IQueryable<T> becomes a composable table-valued store function together with a function
// import of the context's entity container, whose rows are the complex type T (callable in Entity SQL
// as [Container].[Function](...)).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Reflection;

namespace CodeFirstStoreFunctions
{
    public class FunctionsConvention<T> : FunctionsConvention
    {
        public FunctionsConvention(string defaultSchema) : base(defaultSchema, typeof(T))
        {
        }
    }

    public class FunctionsConvention : IStoreModelConvention<EntityContainer>
    {
        private const string StoreNamespace = "CodeFirstDatabaseSchema";
        private readonly string _defaultSchema;
        private readonly Type _methodClassType;

        public FunctionsConvention(string defaultSchema, Type methodClassType)
        {
            _defaultSchema = defaultSchema;
            _methodClassType = methodClassType;
        }

        public void Apply(EntityContainer item, DbModel model)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            foreach (var method in _methodClassType.GetMethods(all))
            {
                var attribute = method.GetCustomAttribute<DbFunctionAttribute>();
                if (attribute == null)
                    continue;
                var rowType = QueryableElement(method.ReturnType);
                if (rowType == null)
                    AddScalarFunction(model, method, attribute.FunctionName);
                else
                    AddTableValuedFunction(model, method, attribute.FunctionName, rowType);
            }
        }

        private void AddScalarFunction(DbModel model, MethodInfo method, string name)
        {
            var payload = Payload(model, method);
            payload.ReturnParameters = new[]
            {
                FunctionParameter.Create("ReturnType", StoreType(model, Primitive(method.ReturnType)).EdmType, ParameterMode.ReturnValue)
            };
            model.StoreModel.AddItem(EdmFunction.Create(name, StoreNamespace, DataSpace.SSpace, payload, null));
        }

        private void AddTableValuedFunction(DbModel model, MethodInfo method, string name, Type rowClrType)
        {
            // Only a complex type registered in the conceptual model can be a row type in this
            // stub, and any other type throws; CodeFirstStoreFunctions also maps table-valued
            // functions whose rows are entity types.
            var complexType = model.ConceptualModel.ComplexTypes.SingleOrDefault(c => c.Name == rowClrType.Name)
                              ?? throw new InvalidOperationException("The row type " + rowClrType.Name + " of " + name + " must be registered as a complex type.");

            var columns = complexType.Properties.Select(p => EdmProperty.Create(p.Name, StoreType(model, p.TypeUsage))).ToList();
            var storePayload = Payload(model, method);
            storePayload.IsComposable = true;
            storePayload.ReturnParameters = new[]
            {
                FunctionParameter.Create("ReturnType", RowType.Create(columns, null).GetCollectionType(), ParameterMode.ReturnValue)
            };
            var storeFunction = EdmFunction.Create(name, StoreNamespace, DataSpace.SSpace, storePayload, null);
            model.StoreModel.AddItem(storeFunction);

            var container = model.ConceptualModel.Container;
            var importPayload = new EdmFunctionPayload
            {
                IsComposable = true,
                IsFunctionImport = true,
                Parameters = method.GetParameters()
                    .Select(p => FunctionParameter.Create(p.Name, PrimitiveType.GetEdmPrimitiveType(Primitive(p.ParameterType)), ParameterMode.In))
                    .ToList(),
                ReturnParameters = new[] { FunctionParameter.Create("ReturnType", complexType.GetCollectionType(), ParameterMode.ReturnValue) },
                EntitySets = new EntitySet[] { null }
            };
            var functionImport = EdmFunction.Create(name, container.Name, DataSpace.CSpace, importPayload, null);
            container.AddFunctionImport(functionImport);

            var resultMapping = new FunctionImportResultMapping();
            resultMapping.AddTypeMapping(new FunctionImportComplexTypeMapping(
                complexType,
                new Collection<FunctionImportReturnTypePropertyMapping>(
                    complexType.Properties.Select(p => (FunctionImportReturnTypePropertyMapping)new FunctionImportReturnTypeScalarPropertyMapping(p.Name, p.Name)).ToList())));
            model.ConceptualToStoreMapping.AddFunctionImportMapping(
                new FunctionImportMappingComposable(functionImport, storeFunction, resultMapping, model.ConceptualToStoreMapping));
        }

        private EdmFunctionPayload Payload(DbModel model, MethodInfo method) => new EdmFunctionPayload
        {
            Schema = _defaultSchema,
            StoreFunctionName = null,
            IsComposable = true,
            IsBuiltIn = false,
            IsNiladic = false,
            IsAggregate = false,
            ParameterTypeSemantics = ParameterTypeSemantics.AllowImplicitConversion,
            Parameters = method.GetParameters()
                .Select(p => FunctionParameter.Create(p.Name, StoreType(model, Primitive(p.ParameterType)).EdmType, ParameterMode.In))
                .ToList()
        };

        private static Type QueryableElement(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IQueryable<>))
                return type.GetGenericArguments()[0];
            return null;
        }

        private static PrimitiveTypeKind Primitive(Type clrType)
        {
            var type = Nullable.GetUnderlyingType(clrType) ?? clrType;
            if (type.IsEnum)
                type = Enum.GetUnderlyingType(type);
            var primitive = PrimitiveType.GetEdmPrimitiveTypes().FirstOrDefault(p => p.ClrEquivalentType == type)
                            ?? throw new NotSupportedException("A store function cannot take or return " + clrType.Name);
            return primitive.PrimitiveTypeKind;
        }

        private static TypeUsage StoreType(DbModel model, PrimitiveTypeKind kind) =>
            model.ProviderManifest.GetStoreType(TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(kind)));

        private static TypeUsage StoreType(DbModel model, TypeUsage conceptual)
        {
            if (conceptual.EdmType is EnumType enumType)
                return StoreType(model, enumType.UnderlyingType.PrimitiveTypeKind);
            return model.ProviderManifest.GetStoreType(conceptual);
        }
    }
}
