using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Tallarel.Courier.Exceptions;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Internals.Exceptions;
using Tallarel.Courier.Internals.Messages;
using Tallarel.Courier.Transports;

namespace Tallarel.Courier.Internals.Connections
{
    /// <summary>
    /// The message loop of one Courier connection over a transport connection: it answers pings,
    /// runs the peer's calls on the local modules, sends calls and waits for their results, and
    /// leaves the handshake messages (connect, connected, failed) to its subclasses.
    /// </summary>
    internal abstract class AbstractConnection : IConnection
    {
        private static readonly JsonMessageSerializer Serializer = new JsonMessageSerializer();

        private readonly ConcurrentDictionary<string, TaskCompletionSource<ResultMessage>> _pendingCalls = new ConcurrentDictionary<string, TaskCompletionSource<ResultMessage>>();
        private readonly IMethodInvoker _methodInvoker;
        private ConnectionState _state;

        protected readonly ITransportConnection TransportConnection;
        protected readonly ICourierLogger Logger;
        protected readonly ICourierBaseConfig Config;

        internal AbstractConnection(ITransportConnection transportConnection, ICourierLogger logger, ICourierBaseConfig config, IMethodInvoker methodInvoker)
        {
            TransportConnection = transportConnection;
            Logger = logger;
            Config = config;
            _methodInvoker = methodInvoker;
            LastReceive = LastSend = DateTime.UtcNow;

            TransportConnection.MessageReceived += OnMessageReceived;
            TransportConnection.Disconnected += OnDisconnected;
        }

        public event EventHandler Disconnected;

        public ConnectionState State
        {
            get => _state;
            protected set => _state = value;
        }

        public DateTime LastReceive { get; private set; }

        public DateTime LastSend { get; private set; }

        /// <summary>
        /// Calls the method on the peer and waits, at most RpcTimeout, for its result; the peer's
        /// failure comes back as an InvokeErrorException.
        /// </summary>
        public object Call(string method, IEnumerable<object> parameters)
        {
            if (State != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }

            var message = new MethodMessage(method, parameters);
            var pending = new TaskCompletionSource<ResultMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pendingCalls[message.Id] = pending;
            try
            {
                Send(message);
                if (Task.WaitAny(new Task[] { pending.Task }, Config.RpcTimeout) < 0)
                {
                    throw new CallTimeoutException(method);
                }
            }
            finally
            {
                _pendingCalls.TryRemove(message.Id, out _);
            }

            if (pending.Task.IsCanceled)
            {
                throw new CallCanceledException();
            }

            var result = pending.Task.Result;
            if (result.Error != null)
            {
                throw new InvokeErrorException(result.Error, result.FullException);
            }

            return result.Result;
        }

        public void Close()
        {
            TransportConnection.Close();
            OnDisconnected(this, new DisconnectedEventArgs { TransportConnection = TransportConnection });
        }

        /// <summary>
        /// Closes the connection when nothing came from the peer within the timeout (an unanswered
        /// handshake included), else sends it a ping that it answers with a pong.
        /// </summary>
        internal void Ping(int pingTimeout)
        {
            if (DateTime.UtcNow - LastReceive > TimeSpan.FromMilliseconds(pingTimeout))
            {
                Logger.Info($"{GetType().Name}: nothing received for {pingTimeout} ms, closing the connection.");
                Close();
                return;
            }

            TrySend(new PingMessage());
        }

        /// <summary>
        /// Handles connect, connected and failed; a message the subclass does not expect throws an
        /// UnexpectedMessageException.
        /// </summary>
        protected abstract void HandleHandshake(Message message);

        protected void Send(Message message)
        {
            TransportConnection.Send(Serializer.Serialize(message));
            LastSend = DateTime.UtcNow;
        }

        protected void TrySend(Message message)
        {
            try
            {
                Send(message);
            }
            catch (Exception e)
            {
                Logger.Error($"{GetType().Name}: sending {message.Msg} failed", e);
            }
        }

        protected void RequireState(Message message, ConnectionState state)
        {
            if (State != state)
            {
                throw new UnexpectedMessageException(message.Msg.ToString(), State.ToString(), state.ToString());
            }
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs args)
        {
            LastReceive = DateTime.UtcNow;
            try
            {
                Handle(Serializer.Deserialize(args.Message));
            }
            catch (Exception e)
            {
                // A message that cannot be read or handled is answered with an error message, and
                // the connection stays open.
                Logger.Error($"{GetType().Name}: cannot handle the message {args.Message}", e);
                TrySend(new ErrorMessage($"{e.GetType().Name}: {e.Message}"));
            }
        }

        private void Handle(Message message)
        {
            switch (message)
            {
                case PingMessage ping:
                    Send(new PongMessage(ping.Id));
                    break;
                case PongMessage _:
                    break;
                case MethodMessage method:
                    RequireState(message, ConnectionState.Connected);
                    // Runs apart from the receiving thread, so the module may itself call the peer.
                    Task.Run(() => Invoke(method));
                    break;
                case ResultMessage result:
                    if (_pendingCalls.TryGetValue(result.Id, out var pending))
                    {
                        pending.TrySetResult(result);
                    }
                    else
                    {
                        Logger.Info($"{GetType().Name}: result {result.Id} came after its call ended.");
                    }

                    break;
                case ErrorMessage error:
                    Logger.Error($"{GetType().Name}: the peer refused a message: {error.Reason}");
                    break;
                default:
                    HandleHandshake(message);
                    break;
            }
        }

        private void Invoke(MethodMessage message)
        {
            ResultMessage result;
            try
            {
                result = new ResultMessage(message.Id, _methodInvoker.Invoke(message.Method, message.Params));
            }
            catch (Exception e)
            {
                var error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Logger.Error($"{GetType().Name}: {message.Method} failed", error);
                result = new ResultMessage(message.Id, null, error);
            }

            TrySend(result);
        }

        private void OnDisconnected(object sender, DisconnectedEventArgs args)
        {
            // Close and the transport may both report the end; only the first one counts.
            if (InterlockedEx.ExchangeEnum(ref _state, ConnectionState.Disconnected) == ConnectionState.Disconnected)
            {
                return;
            }

            TransportConnection.MessageReceived -= OnMessageReceived;
            TransportConnection.Disconnected -= OnDisconnected;
            if (args.Error != null)
            {
                Logger.Error($"{GetType().Name}: connection lost: {args.Error}");
            }
            else
            {
                Logger.Info($"{GetType().Name}: connection closed.");
            }

            foreach (var pending in _pendingCalls.Values)
            {
                pending.TrySetCanceled();
            }

            Disconnected.Raise(this, EventArgs.Empty);
        }
    }
}
