/*
 * Routes events to handlers keyed by their exact runtime type. Register stores each typed handler
 * under typeof(T) in a wrapper that casts the event, and Trigger runs that type's list in
 * registration order. Handlers for a base type never see derived events, and events with no
 * handlers are ignored.
 */
using System;
using System.Collections.Generic;

namespace UssManagement.Events
{
	public class EventAggregator
	{
		public EventAggregator()
		{
			_handlers = new Dictionary<Type, IList<EventHandler<IEvent>>>();
		}

		public void Register(IRegisterable registerable)
		{
			registerable.RegisterMeWith(this);
		}

		public void Register<T>(EventHandler<T> handler) where T : IEvent
		{
			if (!_handlers.ContainsKey(typeof(T)))
			{
				_handlers[typeof(T)] = new List<EventHandler<IEvent>>();
			}

			_handlers[typeof(T)].Add((evt) =>
			{
				handler((T) evt);
			});
		}

		public void Trigger(IEvent evt)
		{
			if (_handlers.TryGetValue(evt.GetType(), out var handlerList))
			{
				foreach (var handler in handlerList)
				{
					handler(evt);
				}
			}
		}

		private IDictionary<Type, IList<EventHandler<IEvent>>> _handlers;
	}
}
