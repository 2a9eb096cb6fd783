/*
 * Keeps the entities of an Entity Framework 6 IDbSet in an in-memory ObservableCollection. Add,
 * Attach and Remove change that list, Local returns it, and enumeration reads it directly. Queries
 * are built over the list's LINQ-to-Objects provider. Provider wraps that provider in
 * AsyncProvider, so async operators that run through ExecuteAsync, such as FirstOrDefaultAsync,
 * complete synchronously against the list. Each query the wrapper creates is a Query that reports
 * the wrapper as its provider, so every further operator in a chain comes back through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// An entity set held in a list, for repositories that work on a context's IDbSet.
    /// </summary>
    public class InMemoryDbSet<T> : IDbSet<T> where T : class
    {
        /// <summary>
        /// The only storage. Local hands out this same instance, so changes made through Local and
        /// changes made through Add or Remove are both seen by later queries.
        /// </summary>
        private readonly ObservableCollection<T> _items = new ObservableCollection<T>();

        public T Add(T entity) { _items.Add(entity); return entity; }
        /// <summary>
        /// Attach only adds, with no tracking state, so attaching an entity already in the list
        /// puts it there a second time.
        /// </summary>
        public T Attach(T entity) => Add(entity);
        /// <summary>
        /// ObservableCollection.Remove takes out the first equal element and ignores an entity that
        /// is not present; the entity is returned either way.
        /// </summary>
        public T Remove(T entity) { _items.Remove(entity); return entity; }
        /// <summary>
        /// Activator needs a public parameterless constructor on T. The new entity is not added to
        /// the list.
        /// </summary>
        public T Create() => Activator.CreateInstance<T>();
        public TDerived Create<TDerived>() where TDerived : class, T => Activator.CreateInstance<TDerived>();
        /// <summary>
        /// The Id property is found by reflection and its boxed value is compared with
        /// object.Equals, so the key must have the same type: an int 7 matches Id 7, a long 7 does
        /// not. The lambda calls keyValues.Single() for each item, so on a non-empty list anything
        /// but exactly one key throws, and two items with the same Id make SingleOrDefault throw.
        /// </summary>
        public T Find(params object[] keyValues) => _items.SingleOrDefault(i => Equals(typeof(T).GetProperty("Id")?.GetValue(i), keyValues.Single()));
        public ObservableCollection<T> Local => _items;
        public Type ElementType => typeof(T);
        /// <summary>
        /// Each access wraps the live list anew, so a query built later sees items added since.
        /// </summary>
        public Expression Expression => _items.AsQueryable().Expression;
        /// <summary>
        /// Without this wrapper, Entity Framework's async extensions would reject the plain
        /// LINQ-to-Objects provider, because it is not an IDbAsyncQueryProvider.
        /// </summary>
        public IQueryProvider Provider => new AsyncProvider(_items.AsQueryable().Provider);
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Answers Entity Framework's async operators (FirstOrDefaultAsync) from the list.</summary>
        private class AsyncProvider : IDbAsyncQueryProvider
        {
            /// <summary>
            /// The list's own LINQ-to-Objects provider, which does the real work for every call.
            /// </summary>
            private readonly IQueryProvider _inner;

            public AsyncProvider(IQueryProvider inner) => _inner = inner;

            /// <summary>
            /// Only the generic form, which typed LINQ operators use, is supported.
            /// </summary>
            public IQueryable CreateQuery(Expression expression) => throw new NotSupportedException();
            /// <summary>
            /// Wrapping the result keeps this provider on the chain, so a later async operator
            /// still finds an IDbAsyncQueryProvider.
            /// </summary>
            public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new Query<TElement>(this, _inner.CreateQuery<TElement>(expression));
            public object Execute(Expression expression) => _inner.Execute(expression);
            public TResult Execute<TResult>(Expression expression) => _inner.Execute<TResult>(expression);
            /// <summary>
            /// Runs synchronously and ignores the token. The returned task is already complete.
            /// </summary>
            public Task<object> ExecuteAsync(Expression expression, CancellationToken cancellationToken) => Task.FromResult(Execute(expression));
            public Task<TResult> ExecuteAsync<TResult>(Expression expression, CancellationToken cancellationToken) => Task.FromResult(Execute<TResult>(expression));
        }

        /// <summary>
        /// Takes its expression and enumeration from the inner query but reports the async wrapper
        /// as its Provider. It is IOrderedQueryable so that ordered results can continue with
        /// ThenBy.
        /// </summary>
        private class Query<TElement> : IOrderedQueryable<TElement>
        {
            private readonly IQueryable<TElement> _inner;

            public Query(IQueryProvider provider, IQueryable<TElement> inner) { Provider = provider; _inner = inner; }

            public Type ElementType => _inner.ElementType;
            public Expression Expression => _inner.Expression;
            public IQueryProvider Provider { get; }
            public IEnumerator<TElement> GetEnumerator() => _inner.GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
