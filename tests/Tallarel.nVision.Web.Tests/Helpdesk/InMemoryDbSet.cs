using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// An entity set held in a list, for repositories that work on a context's IDbSet.
    /// </summary>
    public class InMemoryDbSet<T> : IDbSet<T> where T : class
    {
        private readonly ObservableCollection<T> _items = new ObservableCollection<T>();

        public T Add(T entity) { _items.Add(entity); return entity; }
        public T Attach(T entity) => Add(entity);
        public T Remove(T entity) { _items.Remove(entity); return entity; }
        public T Create() => Activator.CreateInstance<T>();
        public TDerived Create<TDerived>() where TDerived : class, T => Activator.CreateInstance<TDerived>();
        public T Find(params object[] keyValues) => _items.FirstOrDefault(i => Equals(typeof(T).GetProperty("Id").GetValue(i), keyValues[0]));
        public ObservableCollection<T> Local => _items;
        public Type ElementType => typeof(T);
        public Expression Expression => _items.AsQueryable().Expression;
        public IQueryProvider Provider => _items.AsQueryable().Provider;
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
