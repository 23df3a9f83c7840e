using LanveRix.RPC;
using External.SelviDex.Messages;
using System;
using System.Net.Sockets;
using System.Threading;

namespace DriverManager
{
    /// <summary>
    /// Owns the control socket, pings once a second from its own thread and reconnects after loss
    /// until Disconnect or Stop clears the active flag.
    /// </summary>
    public class ManagerConnection : IDisposable
    {
        // Socket управляющего соединения
        private RPCSocket FConnection;
        // IP адрес и порт для управляющего соединения
        private String FIP;
        private UInt16 FPort;
        // Использовать переподключение
        private Boolean FReconnect;
        private Boolean FPinging;
        private Thread FPinger;
        // Активность соединения
        private Boolean FActive;
        // Поток переподключения
        private Thread FReconnectThread;
        // Активность потока агента пингования
        private Boolean FPingerActive;

        /// <summary>
        /// Read by ServerLost on a socket callback thread, so it always goes through the monitor.
        /// </summary>
        private Boolean Active
        {
            get { lock (FCS) return FActive; }
            set { lock (FCS) FActive = value; }
        }

        // Монитор для защиты данных внутри класса
        private Object FCS = new Object();

        /// <summary>
        /// Пустой конструктор
        /// </summary>
        public ManagerConnection()
        {
            // A connection starts inactive; Connect with address and port must set it active
            // before Connect() will try anything.
            FActive = false;
            FConnection = null;
            FReconnect = true;
            FPinging = true;
            FReconnectThread = null;
            FPingerActive = true;
            LoadMessages();
            // The pinger starts in the constructor, so it runs before any connection exists; Send
            // simply returns while the socket is null.
            FPinger = new Thread(PingerWorker);
            FPinger.Name = "DriverManager_Pinger";
            FPinger.Start();
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="AIP">IP адрес</param>
        /// <param name="APort">Порт</param>
        public ManagerConnection(String AIP, UInt16 APort)
        {
            FActive = false;
            FIP = AIP;
            FPort = APort;
            FConnection = null;
            FPinging = true;
            FReconnect = true;
            FPingerActive = true;
            FReconnectThread = null;

            LoadMessages();

            // Pinging begins here even before Connect, which is harmless because Send skips a null
            // socket.
            FPinger = new Thread(PingerWorker);
            FPinger.Name = "DriverManager_Pinger";
            FPinger.Start();
        }

        /// <summary>
        /// Загрузка сообщений
        /// </summary>
        private void LoadMessages()
        {
            // Автоматическая загрузка
             RPCManager.Reflect(typeof(ManagerPing).Assembly);
        }

        /// <summary>
        /// Включение/выключение пингования сервера
        /// </summary>
        public Boolean PerformPinging
        {
            // Read without the lock; the pinger reads the flag under the lock, so the value it
            // sees is the one the setter last stored.
            get { return FPinging; }
            set
            {
                lock (FCS)
                    FPinging = value;
            }
        }

        /// <summary>
        /// Подключение к серверу
        /// </summary>
        /// <param name="AIP">IP адрес</param>
        /// <param name="APort">Порт</param>
        /// <returns>Результат подключения</returns>
        public Boolean Connect(String AIP, UInt16 APort)
        {
            // The address is stored and the flag raised before connecting, because Connect()
            // refuses to run while inactive.
            Boolean result;
            lock (FCS)
            {
                FIP = AIP;
                FPort = APort;
                FActive = true;
            }

            // A failed first attempt starts the retry loop instead of returning the caller a
            // permanent failure.
            result = Connect();
            // Если не удалось подключиться, активируем переподключение
            if (!result)
                Reconnect();

            return result;
        }

        /// <summary>
        /// Выполнение подключения к серверу
        /// </summary>
        /// <returns>Возвращает результат подключения</returns>
        public Boolean Connect()
        {
            // The socket is created once and reused across reconnects, so the handlers are
            // attached only one time.
            Boolean LConnected;
            lock (FCS)
            {
                // Проверка на активность соединения (запрошено отключение)
                if (!FActive) return false;

                // Если сокет не инициализирован, создаем его
                if (FConnection == null)
                {
                    FConnection = new RPCSocket();
                    FConnection.GotMessage += MessageReceived;
                    FConnection.LostClient += ServerLost;
                }

                // Выполняем подключение
                try
                {
                    // Spaces are stripped from the address, so an entry like "10. 0.0.1" still
                    // connects.
                    FConnection.Connect(FIP.Replace(" ", ""), FPort);
                    FConnection.BeginReceive(FConnection);
                }
                catch (Exception excp)
                {
                    // A failure is only logged; the result comes from the Connected state below.
                    DriverManager.ManagerClass.DoLog("Failed to connect to server. " + excp.Message);
                }
                // Read under the lock: a lost link clears the socket as soon as it is released.
                LConnected = (FConnection != null) && FConnection.Connected;
            }

            // Events are raised outside the lock so handlers can call back into this object
            // without deadlocking.
            if ((OnConnected != null) && (LConnected))
                OnConnected();

            if ((OnConnectionStateChanged != null) && (LConnected))
                OnConnectionStateChanged(LConnected);
            
            return LConnected;
        }

        /// <summary>
        /// Отключение от сервера
        /// </summary>
        public void Disconnect()
        {
            lock (FCS)
                try
                {
                    // Cleared first so a retry thread that is still running, or a later
                    // ServerLost, stops instead of reconnecting.
                    FActive = false;

                    // Если запущен поток реконнекта - заканчиваем
                    if ((FReconnectThread != null) && (FReconnectThread.IsAlive))
                        try
                        {
                            // Abort can throw if the thread is ending; that is ignored because the
                            // flag already stops further attempts.
                            FReconnectThread.Abort();
                        }
                        catch { }

                    // Если сокет был создан - удаляем
                    if (FConnection != null)
                    {
                        // Only a connected socket is shut down; one that never connected is
                        // closed all the same, and the next Connect builds a new one.
                        if (FConnection.Connected)
                            FConnection.Shutdown(SocketShutdown.Both);
                        FConnection.Close();
                        FConnection.Dispose();
                        FConnection = null;
                    }
                }
                catch
                {
                    // On any teardown error the socket is dropped so the next Connect builds a new
                    // one.
                    FConnection = null;
                }

            if (OnDisconnected != null)
                OnDisconnected();

            if (OnConnectionStateChanged != null)
                OnConnectionStateChanged(false);
        }

        /// <summary>
        /// Обработка отключения со стороны клиента
        /// </summary>
        private void Disconnected()
        {
            // Runs when sending or the server connection fails; unlike Disconnect it leaves the
            // active flag set, so a reconnect follows.
            lock(FCS)
                try
                {
                    FConnection.Shutdown(SocketShutdown.Both);
                    FConnection.Close();
                    FConnection.Dispose();
                    FConnection = null;
                }
                catch
                {
                    FConnection = null;
                }
            
            if (OnDisconnected != null)
                OnDisconnected();

            if (OnConnectionStateChanged != null)
                OnConnectionStateChanged(false);

            // Retries start only after subscribers have been told of the loss.
            Reconnect();
        }

        /// <summary>
        /// Перереподключение к серверу
        /// </summary>
        private void Reconnect()
        {
            // Each retry thread waits 1 second and, on failure, starts the next one, so attempts
            // come about once a second until one succeeds or the active flag is cleared.
            lock (FCS)
                if (FReconnect && FActive)
                {
                    FReconnectThread = new Thread(() =>
                    {
                        Thread.Sleep(1000);
                        if (!Connect())
                            Reconnect();
                    });
                    // The local time makes each thread name distinct; spaces become underscores.
                    FReconnectThread.Name = String.Format("ReconnectThread_{0}", DateTime.Now.ToString().Replace(' ', '_'));
                    FReconnectThread.Start();
                }
        }

        /// <summary>
        /// Корректное удаление объектов
        /// </summary>
        public void Dispose()
        {
            Disconnect();
            // Aborts the pinger, which would otherwise keep looping until Stop clears its flag.
            FPinger.Abort();
        }

        /// <summary>
        /// Текущее состояние подключения
        /// </summary>
        public Boolean Connected 
        {
            get
            {
                lock (FCS)
                    if (FConnection != null)
                        return FConnection.Connected;
                return false;
            }
        }

        /// <summary>
        /// Событие отключения
        /// </summary>
        public event Action OnDisconnected;

        /// <summary>
        /// Событие успешного подключения
        /// </summary>
        public event Action OnConnected;

        /// <summary>
        /// Событие изменения состояния подключения
        /// </summary>
        public event Action<Boolean> OnConnectionStateChanged;

        /// <summary>
        /// Событие получения сообщения
        /// </summary>
        public event Action<RPCMessage> OnMessageReceived;

        /// <summary>
        /// Действия при получении сообщения
        /// </summary>
        /// <param name="ASource">Сокет источника сообщения</param>
        /// <param name="AMessage">Полученное сообщение</param>
        private void MessageReceived(Socket ASource, RPCMessage AMessage)
        {
            // Ping replies only keep the link alive and are not passed on to subscribers.
            if (AMessage is ManagerPing) return;

            if (OnMessageReceived != null)
                OnMessageReceived(AMessage);
        }

        /// <summary>
        /// Отправка сообщения
        /// </summary>
        /// <param name="AMessage">Сообщение для отправки</param>
        public void Send(RPCMessage AMessage)
        {
            lock (FCS)
            {
                // Если соединения нет - не задерживаемся
                if (FConnection == null) return;
                // Если соединение есть - выполняем отправку
                if (FConnection.Connected)
                    try
                    {
                        FConnection.Send(AMessage);
                    }
                    catch
                    {
                        // Called while FCS is held; the monitor is re-entrant, so the nested locks
                        // in Disconnected and Reconnect do not block.
                        Disconnected();
                    }
            }
        }

        /// <summary>
        /// Функция пингования сервера
        /// </summary>
        private void PingerWorker()
        {
            Boolean NeedPing;
            while (FPingerActive)
            {
                NeedPing = false;

                // The flag is copied under the lock and the send runs on its own, so
                // PerformPinging can change between loops.
                lock (FCS)
                    NeedPing = FPinging;    // Выяснение необходимости пингования

                // Если требуется пингование
                if (NeedPing)
                    Send(new ManagerPing());

                // Sets both the ping rate and how long Stop can take before the loop notices the
                // cleared flag.
                Thread.Sleep(1000); // Время ожидания между пингами
            }
        }

        /// <summary>
        /// Обработка потери сервера
        /// </summary>
        /// <param name="AServer">Сокет сервера</param>
        private void ServerLost(Socket AServer)
        {
            // Если при Active = False мы потеряли сервер, то соединение обработано
            if (Active)
                Disconnected();
        }

        /// <summary>
        /// Остановка всех потоков агента
        /// </summary>
        public void Stop()
        {
            // Clears flags only; the pinger ends after its current sleep, and the socket stays
            // open until Disconnect.
            lock (FCS)
            {
                FActive = false;
                FPingerActive = false;
            }
        }
    }
}
