using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using RPC;

using System.Net.NetworkInformation;

namespace RPCCommunication
{
    public class RPCManager
    {
        private static Version version;
        private static DateTime buildDate;
        private IChannelInterface _communicator;
        private byte nextMessageId;
        private bool debugEnabled;
        public byte[] last_req;
        public byte[] last_response;


        /// <summary>
        /// This instance initializer reads static fields. The static constructor always runs before
        /// the first instance, so both are set by then.
        /// </summary>
        private string displayableVersion = String.Format("{0} ({1})", version, buildDate);

        private List<RPCRequest> requests = new List<RPCRequest>();
        private List<RPCRequest> errorResponses = new List<RPCRequest>();
         
        private object nextMessageIdLock = new object();
        private int waitResponseTimeoutMs = 2000;




        public RPCManager()
        {
             
        }

        /// <summary>
        /// Works out the build date from the assembly version. Build counts days since 2000-01-01,
        /// and Revision counts two-second steps since midnight. For example, Build 100 and Revision
        /// 1800 give 2000-04-10 01:00:00.
        /// </summary>
        static RPCManager()
        {
            version = Assembly.GetExecutingAssembly().GetName().Version;
            DateTime date = new DateTime(2000, 1, 1);
            // AddDays takes whole days from the Build number. Build 0 gives 2000-01-01 itself.
            date = date.AddDays(version.Build);
            buildDate = date.AddSeconds(version.Revision * 2);
        }

        private string GetVersion()
        {
            return displayableVersion;
        }

        private void Debug(string text)
        {
            if (debugEnabled)
                Console.WriteLine(text);
        }

        /// <summary>
        /// Waits for a reply in 100 ms slices so cancellation is seen between slices. The timeout
        /// counts slices, not wall time: the default 2000 ms is at most 20 slices. Callers check
        /// request.receive afterwards rather than a return value. A reply that lands while no Wait
        /// is pending therefore still counts once the loop ends.
        /// </summary>
        private void WaitResponse(CancellationToken cancellationToken, RPCRequest request)
        {
            int time = 0;

            while (!cancellationToken.IsCancellationRequested)
            {
                bool success = false;

                lock (request.locker)
                {
                    // Monitor.Wait releases the lock while it waits. This lets the receive handler
                    // take the same lock and Pulse it.
                    success = Monitor.Wait(request.locker, TimeSpan.FromMilliseconds(100));
                }

                if (success)
                {
                    break;
                }
                else
                {
                    time += 100;

                    if (time >= waitResponseTimeoutMs)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each call adds the handler once more. Setting the same channel twice makes every reply
        /// be handled twice.
        /// </summary>
        public void SetRPCCommunicator(IChannelInterface channnel)
        {
            this._communicator = channnel;
            channnel.DataReceived += ProcessRPCRemoteRequestCompleted;
        }

        /// <summary>
        /// Only the event is unhooked. _communicator still refers to the old channel.
        /// </summary>
        public void RemoveRPCCommunicator(IChannelInterface channnel)
        {
            channnel.DataReceived -= ProcessRPCRemoteRequestCompleted;
        }

        /// <summary>
        /// Sets the total reply wait used by every request. WaitResponse counts it in 100 ms steps,
        /// so 250 acts as 300.
        /// </summary>
        public void SetWaitResponseTimeoutMs(int waitResponseTimeoutMs)
        {
            this.waitResponseTimeoutMs = waitResponseTimeoutMs;
        }

        public int GetWaitResponseTimeoutMs()
        {
            return this.waitResponseTimeoutMs;
        }

        public void SetDebugEnabled(bool debugEnabled)
        {
            this.debugEnabled = debugEnabled;
        }

        /// <summary>
        /// Runs on the channel's receive path. It matches replies to pending requests by the
        /// one-byte message id only. Message types not listed are dropped without a log line.
        /// </summary>
        public void ProcessRPCRemoteRequestCompleted(ChannelEventArgs arg)
        {
            byte[] v = arg.ReceivedData;

            last_response = arg.ReceivedData;
            RPC.RPCMessage message = new RPC.RPCMessage();

            message.SetPayload(ref v);

            switch (message.GetApplicationType())
            {
                case RPCMessage.ApplicationType.ReadLogItemsResponse:
                case RPCMessage.ApplicationType.ReadLogDataResponse:
                case RPCMessage.ApplicationType.ReadParameterValuesResponse:
                case RPCMessage.ApplicationType.WriteParameterValuesResponse:
                case RPCMessage.ApplicationType.ReadAlarmHistoryResponse:
                case RPCMessage.ApplicationType.BasicEKCAuthorizationResponse:
                case RPCMessage.ApplicationType.EndBasicEKCAuthorizationResponse:
                case RPCMessage.ApplicationType.ReadFileProperties:
                case RPCMessage.ApplicationType.DataRWFile:
                case RPCMessage.ApplicationType.AckRWFile:
                case RPCMessage.ApplicationType.ErrorRWFile:
                case RPCMessage.ApplicationType.TestServiceResponse:
                case RPCMessage.ApplicationType.ErrorResponse:
                case RPCMessage.ApplicationType.ReadInterfaceResponse:
                case RPCMessage.ApplicationType.ReadEventlogResponse:
                case RPCMessage.ApplicationType.ReadStatusResponse:
                case RPCMessage.ApplicationType.WinkResponse:
                case RPCMessage.ApplicationType.TimeSyncResponse:
                case RPCMessage.ApplicationType.GetDeviceIdResponse:
                case RPCMessage.ApplicationType.SetDeviceIdResponse:
                    {
                        Debug("Received RPC application type : " + message.GetApplicationType().ToString() + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
                        // The id is a single byte, so after 256 requests the ids wrap. Every
                        // pending request that shares an id receives the message.
                        byte m_id = message.messageHeader.msdId.GetValue();
                        var match = false;
                        lock (requests)
                        for (Int16 j = 0; j < requests.Count; j++)
                        {
                            if (requests[j] == null) continue;

                            RPCRequest r = requests[j];

                            if (r.sent.messageHeader.msdId.GetValue() == m_id)
                            {
                                match = true;

                                // Messages accumulate per request. Callers read only receive[0],
                                // except ExternalRequest, which returns them all.
                                r.receive.Add(message);
                                lock (r.locker)
                                {
                                    // The Pulse is made under the same lock object the waiter
                                    // uses, as Monitor requires.
                                    Monitor.Pulse(r.locker);
                                }
                            }
                        }

                        if (!match)
                        {
                            Debug("requests.Count : " + requests.Count.ToString() + ". messageId not macthed: " + m_id.ToString());
                        } 

                        break;
                    }

                default:
                    break;
            }
        }

        public async Task<ReadAlarmHistoryResponse> ReadAlarmHistoryAsync(UInt16 deviceId, byte sourceId,
            UInt16 sessionId,
            UInt32 eventId, byte searchType, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ReadAlarmHistory(deviceId, sourceId, sessionId, eventId, searchType, cancellationToken);
            }, cancellationToken);
        }

        public ReadAlarmHistoryResponse ReadAlarmHistory(UInt16 deviceId, byte _sourceId,
            UInt16 sessionId,
            UInt32 eventId, byte searchType, CancellationToken cancellationToken)
        {
            ReadAlarmHistoryResponse returnValue = new ReadAlarmHistoryResponse();
            RPCMessage message = new RPCMessage();
            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {
                // nextMessageId is the running message-id counter shared by every call. The lock gives
                // concurrent calls distinct ids, and byte arithmetic wraps 255 back to 0.
                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(2);
            message.messageHeader.serviceRequest.SetValue(1);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            message.applicationPayload = new RPCLTReadAlarmHistoryRequest();
            ((RPCLTReadAlarmHistoryRequest)message.applicationPayload).eventId.SetValue(eventId);
            ((RPCLTReadAlarmHistoryRequest)message.applicationPayload).searchType.SetValue(searchType);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            // The request is registered before sending, so a reply that arrives at once can still
            // be matched.
            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;

            Stopwatch sw = Stopwatch.StartNew();

            Debug("Send RPC application type : " + message.GetApplicationType().ToString() + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            // The request is removed after waiting. A reply that arrives later finds no match and
            // is only logged.
            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.ReadAlarmHistoryResponse)
                {
                    RPCLTReadAlarmHistoryResponse par = (RPCLTReadAlarmHistoryResponse)request.receive[0].applicationPayload;
                    sw.Stop();
                    returnValue.msec_elapsed = sw.ElapsedMilliseconds;

                    returnValue.id = par.eventId.GetValue();

                    // An event id of 0 in the reply means no record. All other fields keep their
                    // constructor defaults.
                    if (returnValue.id != 0)
                    {
                        returnValue.alarmId = par.alarmId.GetValue();
                        returnValue.type = par.eventType.GetValue();
                        returnValue.timeStamp = par.timestamp.GetStringValue();
                        returnValue.timeStampOff = par.timestampOff.GetStringValue();
                        returnValue.priority = par.alarmPriority.GetValue();
                        returnValue.group = par.alarmGroup.GetValue();
                        returnValue.text = par.alarmText.GetStringValue();
                        returnValue.nr_properties = par.numberOfPropreties.GetValue();

                        for (UInt16 i = 0; i < par.properties.Count; i++)
                        {
                            // Properties without a value are skipped, so properties.Count can be
                            // lower than nr_properties.
                            if (par.properties[i].value == null)
                                continue;

                            ReadAlarmHistoryResponse.AlarmProperty property = new ReadAlarmHistoryResponse.AlarmProperty();

                            property.id = par.properties[i].parameterId.GetValue();
                            property.dataType = par.properties[i].dataType.GetValue();
                            property.value = par.properties[i].value.GetStringValue();

                            returnValue.properties.Add(property);
                        }
                    }
                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    sw.Stop();
                    returnValue.msec_elapsed = sw.ElapsedMilliseconds;
                    // The error id is cast to a signed byte. generalErrorId stays at -1 unless an
                    // error reply arrives.
                    returnValue.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }
            }

            return returnValue;
        }


        public async Task<List<ReadLogItemsResponsePoint>> ReadLogItemsAsync(UInt16 deviceId, byte sourceId,
            UInt16 sessionId, byte maxRecords, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ReadLogItems(deviceId, sourceId, sessionId, maxRecords, cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Returns one point per log item. An error reply gives a single point holding
        /// generalErrorId, and a timeout gives an empty list.
        /// </summary>
        public List<ReadLogItemsResponsePoint> ReadLogItems(UInt16 deviceId, byte _sourceId,
            UInt16 sessionId, byte maxRecords, CancellationToken cancellationToken)
        {
            List<ReadLogItemsResponsePoint> returnValue = new List<ReadLogItemsResponsePoint>();
            RPCMessage message = new RPCMessage();

            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(3);
            message.messageHeader.serviceRequest.SetValue(2);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            message.applicationPayload = new RPCLTReadLogItemsRequest();
            ((RPCLTReadLogItemsRequest)message.applicationPayload).maxRecords.SetValue(maxRecords);
            ((RPCLTReadLogItemsRequest)message.applicationPayload).startIndex.SetValue(0);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();

            Debug("Send RPC application type : " + message.GetApplicationType().ToString() + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);
            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.ReadLogItemsResponse)
                {
                    // Every point gets the same elapsed time, measured up to the reply.
                    List<RPCLTReadLogItemsResponse.RPCLogPoint> pl = ((RPCLTReadLogItemsResponse)request.receive[0].applicationPayload).points;
                    sw.Stop();
                    for (Int16 i = 0; i < pl.Count; i++)
                    {
                        ReadLogItemsResponsePoint point = new ReadLogItemsResponsePoint();
                        point.msec_elapsed = sw.ElapsedMilliseconds;
                        point.logId = pl[i].logId.GetValue();
                        point.parameterId = pl[i].parameterId.GetValue();
                        point.type = pl[i].logType.GetValue();
                        point.rate = pl[i].sampleRate.GetValue();
                        point.firstSample = pl[i].firstSample.GetStringValue();
                        returnValue.Add(point);
                    }
                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    ReadLogItemsResponsePoint point = new ReadLogItemsResponsePoint();
                    sw.Stop();
                    point.msec_elapsed = sw.ElapsedMilliseconds;
                    point.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                    returnValue.Add(point);
                }
            }

            return returnValue;
        }

        public async Task<ReadLogDataResponse> ReadLogDataAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            UInt16 logId, UInt32 parameterId, UInt32 startLocalWinterTimeSec, UInt32 endLocalWinterTimeSecs,
            UInt32 snapShotRate, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ReadLogData(deviceId, sourceId, sessionId, logId, parameterId, startLocalWinterTimeSec,
                    endLocalWinterTimeSecs, snapShotRate, cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Collects log points between the start and end times, asking again while the device
        /// reports more records.
        /// </summary>
        public ReadLogDataResponse ReadLogData(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            UInt16 logId, UInt32 parameterId, UInt32 startLocalWinterTimeSec, UInt32 endLocalWinterTimeSec,
            UInt32 snapShotRate, CancellationToken cancellationToken)
        {
            byte serviceMethod = 0;

            // serviceMethod is fixed at 0, so both arms build the same type and only the method-0
            // branch below is taken.
            ReadLogDataResponse returnValue = serviceMethod == 0 ? new ReadLogDataResponse() : new ReadLogDataResponse();

            // Log data may come in several replies. Each pass asks again from just after the last
            // timestamp received.
            bool reading = true;
            UInt32 requestCount = 0, valueCount = 0;

            while (reading)
            {
                reading = false;

                RPCMessage requestMessage = new RPCMessage();

                requestMessage.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

                lock (nextMessageIdLock)
                {

                    requestMessage.messageHeader.msdId.SetValue(this.nextMessageId++);
                }

                requestMessage.messageHeader.sessionId.SetValue(sessionId);
                requestMessage.messageHeader.serviceType.SetValue(3);
                requestMessage.messageHeader.serviceRequest.SetValue(3);
                requestMessage.messageHeader.deviceId.SetValue(deviceId);
                requestMessage.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

                requestMessage.applicationPayload = new RPCLTReadLogDataRequest();
                ((RPCLTReadLogDataRequest)requestMessage.applicationPayload).logId.SetValue(logId);
                ((RPCLTReadLogDataRequest)requestMessage.applicationPayload).globalParameterId.SetValue(parameterId);
                ((RPCLTReadLogDataRequest)requestMessage.applicationPayload).startTime.SetValue(startLocalWinterTimeSec);
                ((RPCLTReadLogDataRequest)requestMessage.applicationPayload).endTime.SetValue(endLocalWinterTimeSec);
                ((RPCLTReadLogDataRequest)requestMessage.applicationPayload).serviceMethod.SetValue(serviceMethod);
                ((RPCLTReadLogDataRequest)requestMessage.applicationPayload).snapShotRate.SetValue(snapShotRate);

                RPCRequest request = new RPCRequest();
                request.sent = requestMessage;

                lock (requests) requests.Add(request);

                byte[] payload = requestMessage.GetPayload();
                last_req = payload;
                Stopwatch sw = Stopwatch.StartNew();
                Debug("Send RPC application type : " + requestMessage.GetApplicationType().ToString() + " MSG ID = " + requestMessage.messageHeader.msdId.GetStringValue());
                _communicator.Send(payload);
                WaitResponse(cancellationToken, request);

                // Yields the rest of the time slice before the next pass.
                Thread.Sleep(0);

                lock (requests) requests.Remove(request);
                if (request.receive != null && request.receive.Count > 0)
                {
                    requestMessage = request.receive[0];

                    if (requestMessage.GetApplicationType() == RPCMessage.ApplicationType.ReadLogDataResponse)
                    {
                        if (serviceMethod == 0)
                        {
                            RPCLTReadLogDataResponse.RPCDataPartMethod0 rr = (RPCLTReadLogDataResponse.RPCDataPartMethod0)((RPCLTReadLogDataResponse)requestMessage.applicationPayload).valueEntries;
                            returnValue.errorNumber = rr.errorNumber.GetValue();
                            returnValue.dataType = rr.dataType.GetValue();
                            Debug("LogId: " + logId.ToString() + "Time: " + startLocalWinterTimeSec.ToString() + " Point count :" + rr.valueEntries.Count + ", error value = " + returnValue.errorNumber.ToString());
                            // Error number 3 means the device holds more records. It triggers
                            // another pass when the reply holds points.
                            if (returnValue.errorNumber == 3 && rr.valueEntries.Count > 0)
                            {//there are more records
                                requestCount++;
                                reading = true;
                            }

                            // Records are taken only for error numbers 0 and 3. Any other number
                            // ends the loop and leaves points as they are.
                            if (rr != null && (returnValue.errorNumber == 0 || returnValue.errorNumber == 3) && rr.valueEntries.Count > 0)
                            {
                                UInt32 last = startLocalWinterTimeSec;
                                valueCount += (UInt32)rr.valueEntries.Count;

                                Debug("LogId: " + logId.ToString() + " Time: " + startLocalWinterTimeSec.ToString() + " Next request no: " + requestCount + ", Pnts: " + valueCount);
                                for (Int16 j = 0; j < rr.valueEntries.Count; j++)
                                {
                                    ReadLogDataResponse.HistoryPoint point = new ReadLogDataResponse.HistoryPoint();

                                    point.time = rr.valueEntries[j].timestamp.GetStringValue();
                                    point.value = rr.valueEntries[j].value.GetStringValue();
                                    last = rr.valueEntries[j].timestamp.epochTimeSec;

                                    returnValue.points.Add(point);
                                }

                                // The next pass starts one second after the newest point. For
                                // example, a last timestamp of 1000 gives a next start of 1001, so
                                // that point is not fetched again.
                                startLocalWinterTimeSec = last + 1;

                                // A "more records" reply with fewer than 50 points is treated as
                                // the end, and errorNumber is reset to 0 so callers see success.
                                if (returnValue.errorNumber == 3 && rr.valueEntries.Count < 50)
                                {//Workaround to handle that Data Point Logs with error_number = 3, returns with under 50 data points after call.
                                    reading = false;
                                    returnValue.errorNumber = 0;
                                }
                            }
                        }
                    }
                    else if (requestMessage.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                    {
                        returnValue.generalErrorId = (SByte)(((RPCErrorResponse)requestMessage.applicationPayload).errorId.GetValue());
                    }
                }

                sw.Stop();
                // Elapsed time adds up across all passes of the loop.
                returnValue.msec_elapsed += sw.ElapsedMilliseconds;
            }

            return returnValue;
        }

        public async Task<List<ReadParameterValuesResponseItem>> ReadParameterValuesAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            List<ReadParameterValueRequestItem> pars, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ReadParameterValues(deviceId, sourceId, sessionId, pars,
                     cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Reads parameter values in batches. Results keep the order of the batches, and an error
        /// reply adds a single item holding generalErrorId.
        /// </summary>
        public List<ReadParameterValuesResponseItem> ReadParameterValues(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            List<ReadParameterValueRequestItem> pars, CancellationToken cancellationToken)
        {
            List<ReadParameterValuesResponseItem> returnValue = new List<ReadParameterValuesResponseItem>();

            // An empty list returns at once without sending anything.
            if (pars.Count == 0)
            {
                return returnValue;
            }

            Stopwatch sw = Stopwatch.StartNew();

            do
            {
                List<ReadParameterValueRequestItem> part_par_list = new List<ReadParameterValueRequestItem>();

                // The request is split into batches of 25 ids, taken from the front of the
                // caller's list. The caller's list is emptied as a side effect. For example, 60
                // ids go out as 25, 25 and 10 in three requests.
                while (part_par_list.Count < 25 && pars.Count > 0)
                {
                    part_par_list.Add(pars[0]);
                    pars.RemoveAt(0);
                }

                returnValue.AddRange(ReadParameterValuesInt(deviceId, _sourceId, sessionId,
                    part_par_list, cancellationToken));
            } while (pars.Count > 0);

            sw.Stop();
            Debug("ReadParameterValues " + sw.ElapsedMilliseconds.ToString());

            // Only the first item carries the total time across all batches. Each item also keeps
            // its own batch time from ReadParameterValuesInt.
            if (returnValue.Count > 0)
                returnValue[0].msec_elapsed = sw.ElapsedMilliseconds;

            return returnValue;
        }

        List<ReadParameterValuesResponseItem> ReadParameterValuesInt(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            List<ReadParameterValueRequestItem> pars, CancellationToken cancellationToken)
        {
            List<ReadParameterValuesResponseItem> returnValue = new List<ReadParameterValuesResponseItem>();
            RPCMessage message = new RPCMessage();

            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(6);
            message.messageHeader.serviceRequest.SetValue(4);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            message.applicationPayload = new RPCReadParameterValuesRequest();
            ((RPCReadParameterValuesRequest)message.applicationPayload).numberOfItems.SetValue((UInt16)pars.Count);

            for (Int16 i = 0; i < pars.Count; i++)
            {
                RPC.RPCUInt32 parameterId = new RPCUInt32();

                parameterId.SetValue(pars[i].id);

                ((RPCReadParameterValuesRequest)message.applicationPayload).parameterIdList.Add(parameterId);
            }


            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();

            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();

            Debug("Send RPC application type : " + message.GetApplicationType().ToString() +
                " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);
            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.ReadParameterValuesResponse)
                {
                    var pl = ((RPCLTReadParameterValuesResponse)request.receive[0].applicationPayload).parameterRecordList;

                    sw.Stop();

                    for (Int16 i = 0; i < pl.Count; i++)
                    {
                        ReadParameterValuesResponseItem par = new ReadParameterValuesResponseItem();
                        par.id = pl[i].parameterId.GetValue();
                        par.dataType = pl[i].dataType.GetValue();
                        par.status = pl[i].state.GetValue();
                        par.value = pl[i].value.GetStringValue();
                        par.msec_elapsed = sw.ElapsedMilliseconds;

                        returnValue.Add(par);
                    }
                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    sw.Stop();
                    ReadParameterValuesResponseItem par = new ReadParameterValuesResponseItem();

                    par.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                    par.msec_elapsed = sw.ElapsedMilliseconds;
                    returnValue.Add(par);
                }
            }

            return returnValue;
        }

        public async Task<List<WriteParameterValuesResponseItem>> WriteParameterValuesAsync(UInt16 deviceId, byte sourceId,
            UInt16 sessionId, List<WriteParameterValueRequestItem> pars, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return WriteParameterValues(deviceId, sourceId, sessionId, pars,
                    cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Writes parameter values in batches of 25 and returns one status item per parameter the
        /// device reports.
        /// </summary>
        public List<WriteParameterValuesResponseItem> WriteParameterValues(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            List<WriteParameterValueRequestItem> pars, CancellationToken cancellationToken)
        {
            List<WriteParameterValuesResponseItem> returnValue = new List<WriteParameterValuesResponseItem>();

            if (pars.Count == 0)
            {
                return returnValue;
            }

            Stopwatch sw = Stopwatch.StartNew();
            do
            {
                List<WriteParameterValueRequestItem> part_par_list = new List<WriteParameterValueRequestItem>();

                // Batches of 25, as in ReadParameterValues. The caller's list is consumed here
                // too.
                while (part_par_list.Count < 25 && pars.Count > 0)
                {
                    part_par_list.Add(pars[0]);
                    pars.RemoveAt(0);
                }
                returnValue.AddRange(WriteParameterValuesInt(deviceId, sourceId, sessionId,
                    part_par_list, cancellationToken));
            } while (pars.Count > 0);

            sw.Stop();
            Debug("WriteParameterValues" + sw.ElapsedMilliseconds.ToString());

            return returnValue;
        }

        List<WriteParameterValuesResponseItem> WriteParameterValuesInt(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            List<WriteParameterValueRequestItem> pars, CancellationToken cancellationToken)
        {
            List<WriteParameterValuesResponseItem> returnValue = new List<WriteParameterValuesResponseItem>();
            RPCMessage message = new RPCMessage();

            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(6);
            message.messageHeader.serviceRequest.SetValue(6);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            message.applicationPayload = new RPCWriteParameterValuesRequest();
            ((RPCWriteParameterValuesRequest)message.applicationPayload).numberOfItems.SetValue((UInt16)pars.Count);

            for (Int16 i = 0; i < pars.Count; i++)
            {
                RPCWriteParameterValuesRequest.RPCParameterUpdateRecord update = new RPCWriteParameterValuesRequest.RPCParameterUpdateRecord();
                update.parameterId.SetValue(pars[i].id);
                update.dataType.SetValue(pars[i].dataType);
                // The value holder's type comes from the data type code. The matching branch below
                // converts the string into it.
                update.value = RPCDataTypeFactory.GetByDataType(pars[i].dataType);

                // Convert and float.Parse throw on text they cannot read. float.Parse uses the
                // current culture's decimal separator.
                if (update.value is RPCInt32)
                {
                    ((RPCInt32)update.value).SetValue(Convert.ToInt32(pars[i].value));
                }
                else if (update.value is RPCUInt32)
                {
                    ((RPCUInt32)update.value).SetValue(Convert.ToUInt32(pars[i].value));
                }
                else if (update.value is RPCInt16)
                {
                    ((RPCInt16)update.value).SetValue(Convert.ToInt16(pars[i].value));
                }
                else if (update.value is RPCUInt16)
                {
                    ((RPCUInt16)update.value).SetValue(Convert.ToUInt16(pars[i].value));
                }
                else if (update.value is RPCInt8)
                {
                    ((RPCInt8)update.value).SetValue(Convert.ToSByte(pars[i].value));
                }
                else if (update.value is RPCUInt8)
                {
                    ((RPCUInt8)update.value).SetValue(Convert.ToByte(pars[i].value));
                }
                else if (update.value is RPCReal32)
                {
                    ((RPCReal32)update.value).SetValue(float.Parse(pars[i].value));
                }
                else
                {
                    // An unsupported data type returns an empty list without sending the batch.
                    // The batching caller then carries on with the next batch.
                    return returnValue;
                }


                ((RPCWriteParameterValuesRequest)message.applicationPayload).parameterUpdateRecordList.Add(update);
            }


            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();
            Debug("Send RPC application type : " + message.GetApplicationType().ToString() + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);
            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.WriteParameterValuesResponse)
                {
                    List<RPCWriteParameterValuesResponse.RPCParameterUpdateStatus> pl = ((RPCWriteParameterValuesResponse)request.receive[0].applicationPayload).parameterUpdateStatusList;
                    sw.Stop();
                    for (Int16 i = 0; i < pl.Count; i++)
                    {
                        WriteParameterValuesResponseItem par = new WriteParameterValuesResponseItem();
                        par.id = pl[i].parameterId.GetValue();
                        par.status = pl[i].state.GetValue();
                        par.msec_elapsed = sw.ElapsedMilliseconds;
                        returnValue.Add(par);
                    }
                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    sw.Stop();
                    WriteParameterValuesResponseItem par = new WriteParameterValuesResponseItem();

                    par.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                    par.msec_elapsed = sw.ElapsedMilliseconds;
                    returnValue.Add(par);
                }
            }

            return returnValue;
        }

        public async Task<BasicEKCAuthorizationResponse> BasicEKCAuthenticationAsync(UInt16 deviceId, byte sourceId,
            UInt32 passcode, string identification, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return BasicEKCAuthentication(deviceId, sourceId, passcode, identification,
                    cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Logs in with a passcode and returns the access level and the session id to use in later
        /// requests.
        /// </summary>
        public BasicEKCAuthorizationResponse BasicEKCAuthentication(UInt16 deviceId, byte _sourceId, UInt32 passcode,
            string identification, CancellationToken cancellationToken)
        {
            BasicEKCAuthorizationResponse returnValue = new BasicEKCAuthorizationResponse();

            RPCMessage authMessage = new RPCMessage();

            authMessage.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {

                authMessage.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            // Session 0 is used because this request is what obtains a session. The reply's
            // sessionId is returned for later calls.
            authMessage.messageHeader.sessionId.SetValue(0);
            authMessage.messageHeader.serviceType.SetValue(7);
            authMessage.messageHeader.serviceRequest.SetValue(1);
            authMessage.messageHeader.deviceId.SetValue(deviceId);
            authMessage.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            authMessage.applicationPayload = new RPCBasicEKCAuthorizationRequest();
            ((RPCBasicEKCAuthorizationRequest)authMessage.applicationPayload).authorizationType.SetValue(1);
            ((RPCBasicEKCAuthorizationRequest)authMessage.applicationPayload).passcode.SetValue(passcode);

            ((RPCBasicEKCAuthorizationRequest)authMessage.applicationPayload)
                .indentification = new RPCByteArray((Int16)(identification.Length + 1));
            ((RPCBasicEKCAuthorizationRequest)authMessage.applicationPayload)
                .indentification.SetValue(Encoding.UTF8.GetBytes(identification));

            RPCRequest request = new RPCRequest();
            request.sent = authMessage;

            lock (requests) requests.Add(request);

            byte[] payload = authMessage.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();
            Debug("Send RPC application type : " + authMessage.GetApplicationType().ToString()
                + " MSG ID = " + authMessage.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                authMessage = request.receive[0];

                if (authMessage.GetApplicationType() == RPCMessage.ApplicationType.BasicEKCAuthorizationResponse)
                {
                    RPCLTBasicEKCAuthorizationResponse response =
                        (RPCLTBasicEKCAuthorizationResponse)request.receive[0].applicationPayload;

                    returnValue.level = response.accessLevel.GetValue();
                    returnValue.session = response.sessionId.GetValue();
                }
                else if (authMessage.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    returnValue.generalErrorId = (SByte)(((RPCErrorResponse)authMessage.applicationPayload).errorId.GetValue());
                }
                // Elapsed time is set only when some reply arrived. A timeout leaves it at 0.
                sw.Stop();
                returnValue.msec_elapsed = sw.ElapsedMilliseconds;
            }

            return returnValue;
        }

        public async Task<EndBasicEKCAuthorizationResponse> EndBasicEKCAuthenticationAsync(UInt16 deviceId, byte sourceId,
            UInt16 sessionId, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return EndBasicEKCAuthentication(deviceId, sourceId, sessionId,
                    cancellationToken);
            }, cancellationToken);
        }

        public EndBasicEKCAuthorizationResponse EndBasicEKCAuthentication(UInt16 deviceId, byte _sourceId,
            UInt16 sessionId, CancellationToken cancellationToken)
        {
            EndBasicEKCAuthorizationResponse returnValue = new EndBasicEKCAuthorizationResponse();

            RPCMessage endMessage = new RPCMessage();

            endMessage.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {

                endMessage.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            endMessage.messageHeader.sessionId.SetValue(sessionId);
            endMessage.messageHeader.serviceType.SetValue(7);
            endMessage.messageHeader.serviceRequest.SetValue(2);
            endMessage.messageHeader.deviceId.SetValue(deviceId);
            endMessage.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            endMessage.applicationPayload = new RPCEndBasicEKCAuthorizationRequest();

            RPCRequest request = new RPCRequest();
            request.sent = endMessage;

            lock (requests) requests.Add(request);

            byte[] payload = endMessage.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                endMessage = request.receive[0];

                if (endMessage.GetApplicationType() == RPCMessage.ApplicationType.EndBasicEKCAuthorizationResponse)
                {
                    returnValue.status =
                        ((RPCEndBasicEKCAuthorizationResponse)request.receive[0].applicationPayload).error.GetValue();

                    // Elapsed time is recorded only for the normal reply, not for an error reply.
                    sw.Stop();

                    returnValue.msec_elapsed = sw.ElapsedMilliseconds;

                }
                else if (endMessage.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    returnValue.generalErrorId = (SByte)(((RPCErrorResponse)endMessage.applicationPayload).errorId.GetValue());
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Unlike most wrappers, the token is not passed to Task.Run. Even a token already
        /// cancelled starts the work, which then stops at its own checks.
        /// </summary>
        public async Task<ReadFileResponse> ReadFileAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            string fileName, IProgress<double> progressValue, CancellationToken cancellationToken, UInt32 fileSize = 0)
        {
            return await Task.Run(() =>
            {
                return ReadFile(deviceId, sourceId, sessionId, fileName, progressValue, cancellationToken, fileSize);
            });
        }
        /// <summary>
        /// Reads a file block by block. The first loop sends the read request until block 1
        /// arrives. The second loop acknowledges each block to get the next.
        /// </summary>
        public ReadFileResponse ReadFile(UInt16 deviceId, byte _sourceId, UInt16 sessionId, string fileName, IProgress<double> progressValue, CancellationToken cancellationToken, UInt32 fileSize = 0)
        {
            bool stopTransfer = false;

            // IProgress.Report is called without a null check, so progressValue must be non-null.
            progressValue.Report(0); // init progressbar 

            RPC.RPCMessage respMessage = new RPC.RPCMessage();
            RPC.RPCMessage request = new RPC.RPCMessage();

            ReadFileResponse returnData = new ReadFileResponse();
            RPCRequest req = new RPCRequest();

            Stopwatch st = new Stopwatch();

            UInt32 currentBlockNumber = 0;
            List<byte[]> readdata = new List<byte[]>();
            long sizeData = 0;
            Int32 payload = 0;
            // Marshal.SizeOf of a UInt32 is 4, the size of the block-number header.
            Int32 headerPayloadSubstrate = Marshal.SizeOf(currentBlockNumber); // File transfer header size
            Int32 payloadSubstrate = 8; // APP ID and NBLK payload size
            byte try_nr = 0;

            // A known file size is used only to scale progress. When it is 0, each block reports
            // 100.
            if (fileSize > 0) returnData.fileSize = fileSize;

            while (!stopTransfer)
            {
                returnData.errorCode = 0;
                returnData.errorMsg = "";

                if (cancellationToken.IsCancellationRequested)
                {
                    Debug("Transfer interrupted by user");
                    returnData.errorCode = 8;
                    returnData.errorMsg = "Transfer interrupted by user";
                    stopTransfer = true;
                    break;
                }
                // The limit of five tries is checked before each send. try_nr resets to 0 on every
                // good block.
                if (try_nr > 4)
                {
                    stopTransfer = true;
                    Debug("Too many retries");
                    returnData.errorCode = 9;
                    returnData.errorMsg = "Too many retries";
                    break;
                }

                request.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
                lock (nextMessageIdLock)
                {
                    request.messageHeader.msdId.SetValue(this.nextMessageId++);
                }
                request.messageHeader.sessionId.SetValue(sessionId);
                request.messageHeader.serviceType.SetValue(5);
                request.messageHeader.serviceRequest.SetValue(1);
                request.messageHeader.deviceId.SetValue(deviceId);
                request.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

                request.applicationPayload = new RPCReadFileRequest();

                ((RPCReadFileRequest)request.applicationPayload).fileName.SetValue(fileName);

                req = new RPCRequest();
                req.sent = request;

                lock (requests) requests.Add(req);
                
                byte[] binarypayload = request.GetPayload();
                last_req = binarypayload;

                
                st = Stopwatch.StartNew();

                Debug("Send RPC application type : " + request.GetApplicationType().ToString() + " MSG ID = " + request.messageHeader.msdId.GetStringValue());
                _communicator.Send(binarypayload);

                WaitResponse(cancellationToken, req);

                returnData.errorMsg = "";

                // Elapsed time is overwritten on every attempt, so after the loop it holds the
                // last attempt's time.
                returnData.msec_elapsed = st.ElapsedMilliseconds;

                lock (requests) requests.Remove(req);

                if (req.receive != null && req.receive.Count > 0)
                {
                    respMessage = req.receive[0];
                    if (respMessage.GetApplicationType() == RPC.RPCMessage.ApplicationType.DataRWFile)
                    {
                        UInt32 RecvBlockNumber = ((RPCDataRWFile)respMessage.applicationPayload).blockNumber.GetValue();

                        // Data bytes are the message length minus 8 bytes of application id and
                        // block-count fields and minus the 4-byte block number. For example, a
                        // length of 520 gives 520 - 8 - 4 = 508 data bytes. Math.Max keeps a short
                        // message from giving a negative size.
                        payload = Math.Max(0, respMessage.Length - payloadSubstrate - headerPayloadSubstrate);

                        Debug("Data received packet  number: " + (RecvBlockNumber & ~0x80000000) + " with byte size: " + payload + " Last Packet = " + ((RecvBlockNumber & 0x80000000) != 0));

                        // The top bit of the block number flags the last block, so it is masked
                        // off before the sequence check. Block numbers start at 1 and must rise by
                        // exactly one; any other number counts as a retry.
                        if ((RecvBlockNumber & ~0x80000000) == currentBlockNumber + 1)
                        {
                            Debug("newBlockNumber " + RecvBlockNumber + " = currentBlockNumber " + currentBlockNumber + " + 1");
                            try_nr = 0;
                            currentBlockNumber = RecvBlockNumber;
                            byte[] data = ((RPCDataRWFile)respMessage.applicationPayload).dataArray.GetValue().ToArray();
                            Array.Resize(ref data, payload);
                            readdata.Add(data);
                            sizeData += payload;
                            // A block shorter than 508 bytes, or one with the top bit set, ends
                            // the transfer. A file whose size is an exact multiple of 508
                            // therefore relies on the flag alone.
                            if (payload < 508 || (currentBlockNumber & 0x80000000) != 0) // Check Last packet
                            {
                                returnData.data = readdata.SelectMany(a => a).ToArray(); // Compose the file
                                st.Stop();
                                returnData.msec_elapsed = st.ElapsedMilliseconds;
                                stopTransfer = true;
                            }

                            // The final block reports 100 through the else branch.
                            if (returnData.fileSize > 0 && !stopTransfer)
                            {
                                // Progress is a percentage of fileSize. For example, 1016 bytes of
                                // 2032 reports 50.
                                progressValue.Report((sizeData * 100.0 / returnData.fileSize)); // Report progress status
                            }
                            else
                            {
                                progressValue.Report(100);
                            }
                            break;
                        }
                        else
                        {
                            // Only the masked block number is compared, so a block carrying the
                            // last-block flag still matches when its low 31 bits are
                            // currentBlockNumber + 1.
                            try_nr++;
                            Debug("Retry nr : " + try_nr);
                            Debug("Wrong Data received packet  number: " + RecvBlockNumber + " expected : " + (currentBlockNumber + 1) + " with byte size: " + payload);
                        }
                    }
                    else if (respMessage.GetApplicationType() == RPC.RPCMessage.ApplicationType.ErrorRWFile)
                    {
                        Debug("Error on file properties");
                        returnData.errorCode = ((RPCErrorReadFile)respMessage.applicationPayload).errorCode.GetValue();
                        returnData.errorMsg = ((RPCErrorReadFile)respMessage.applicationPayload).errorMessage.GetValue();
                        stopTransfer = true;
                    }
                    else
                    {
                        Debug("Message unknown");
                        returnData.errorCode = 7;
                        returnData.errorMsg = "Message unknown";
                        try_nr++;
                        Debug("Retry nr : " + try_nr);
                    }

                }
                else
                {
                    Debug("Timeout occurred");
                    returnData.errorCode = 6;
                    returnData.errorMsg = "Timeout occurred";
                    try_nr++;
                    Debug("Retry nr : " + try_nr);
                }

            }
            // Second phase: each request acknowledges the last good block, and the acknowledgement
            // asks the device for the next one. This loop is never entered when the whole file
            // fitted in the first block.
            while (!stopTransfer)
            {
                returnData.errorCode = 0;
                returnData.errorMsg = "";

                // On cancellation the loop does not break at once. It still sends one
                // acknowledgement for block 0, then leaves, because stopTransfer is already set.
                if (cancellationToken.IsCancellationRequested)
                {
                    Debug("Transfer interrupted by user");
                    returnData.errorCode = 8;
                    returnData.errorMsg = "Transfer interrupted by user";
                    stopTransfer = true;
                    currentBlockNumber = 0;
                }
                request = new RPC.RPCMessage();
                request.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
                lock (nextMessageIdLock)
                {
                    request.messageHeader.msdId.SetValue(this.nextMessageId++);
                }
                request.messageHeader.sessionId.SetValue(sessionId);
                request.messageHeader.serviceType.SetValue(5);
                request.messageHeader.serviceRequest.SetValue(6);
                request.messageHeader.deviceId.SetValue(deviceId);
                request.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);
                request.applicationPayload = new RPCAckRWFile();
                // After five failed tries the same block-0 acknowledgement is sent once before the
                // loop ends. Any reply to it is ignored, because stopTransfer is checked below.
                if (try_nr > 4)
                {
                    stopTransfer = true;
                    Debug("Too many retries");
                    returnData.errorCode = 9;
                    returnData.errorMsg = "Too many retries";
                    currentBlockNumber = 0;
                }



                ((RPCAckRWFile)request.applicationPayload).blockNumber.SetValue(currentBlockNumber);
                req = new RPCRequest();
                req.sent = request;
                lock (requests) requests.Add(req);
                
                byte[] binarypayload = request.GetPayload();
                last_req = binarypayload;
                Debug("Send RPC application type : " + request.GetApplicationType().ToString() + " MSG ID = " + request.messageHeader.msdId.GetStringValue());
                _communicator.Send(binarypayload);

                // The first 4 bytes of the acknowledgement payload are the block number, which
                // this line logs in hex.
                Debug("sent ACK with BN : " + BitConverter.ToString(request.applicationPayload.GetPayload(), 0, 4) + "- MsgId: " + request.messageHeader.msdId.GetValue());

                
                WaitResponse(cancellationToken, req);
                lock (requests) requests.Remove(req);

                if (!stopTransfer)
                {
                    if (req.receive != null && req.receive.Count > 0)
                    {
                        respMessage = req.receive[0];
                        if (respMessage.GetApplicationType() == RPC.RPCMessage.ApplicationType.DataRWFile)
                        {
                            UInt32 RecvBlockNumber = ((RPCDataRWFile)respMessage.applicationPayload).blockNumber.GetValue();

                            payload = Math.Max(0, respMessage.Length - payloadSubstrate - headerPayloadSubstrate);

                            Debug("Data received packet  number: " + (RecvBlockNumber & ~0x80000000) + " Last Packet = " + ((RecvBlockNumber & 0x80000000) != 0) + " with byte size: " + payload);

                            if ((RecvBlockNumber & ~0x80000000) == (currentBlockNumber + 1))
                            {
                                try_nr = 0; // every time there is a good packet it will reset the try_nr 
                                Debug("newBlockNumber " + RecvBlockNumber + " = currentBlockNumber " + currentBlockNumber + " + 1");
                                currentBlockNumber = RecvBlockNumber;
                                byte[] data = ((RPCDataRWFile)respMessage.applicationPayload).dataArray.GetValue().ToArray();

                                Array.Resize(ref data, payload);

                                readdata.Add(data);
                                sizeData += payload;
                                if (payload < 508 || (currentBlockNumber & 0x80000000) != 0) // Last packet
                                {
                                    st.Stop();
                                    returnData.msec_elapsed = st.ElapsedMilliseconds;
                                    returnData.data = readdata.SelectMany(a => a).ToArray(); // Compose the file
                                    stopTransfer = true;
                                }
                                else
                                {
                                    // Without a known size, progress jumps straight to 100 on
                                    // every block.
                                    if (returnData.fileSize > 0)
                                    {
                                        progressValue.Report(sizeData * 100.0 / returnData.fileSize); // Report progress status
                                    }
                                    else
                                    {
                                        progressValue.Report(100);
                                    }
                                }
                            }
                            else
                            {
                                // Both branches do the same thing: a repeated block and an
                                // out-of-order block are each counted as a retry, and the same
                                // block is acknowledged again.
                                if ((RecvBlockNumber & ~0x80000000) == currentBlockNumber)
                                {
                                    try_nr++;
                                    Debug("Retry nr : " + try_nr);
                                    Debug("Wrong Data received packet  number: " + (currentBlockNumber & ~0x80000000) + " Last Packet = " + ((currentBlockNumber & 0x80000000) != 0) + " with byte size: " + payload);
                                }
                                else
                                {
                                    try_nr++;
                                    Debug("Retry nr : " + try_nr);
                                    Debug("Wrong Data received packet  number: " + (currentBlockNumber & ~0x80000000) + " Last Packet = " + ((currentBlockNumber & 0x80000000) != 0) + " with byte size: " + payload);
                                }
                            }

                        }
                        else
                        {
                            Debug("Message unknown");
                            try_nr++;
                        }

                    }
                    else
                    {

                        try_nr++;
                        Debug("Retry nr : " + try_nr);

                    }
                }
            }

            return returnData;
        }

        /// <summary>
        /// The data array must hold at least fileSize bytes. Blocks are copied from it by offset.
        /// </summary>
        public async Task<WriteFileResponse> WriteFileAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            string fileName, UInt32 fileSize, byte[] hashValue, string creationDate, byte[] data,
            IProgress<double> progressValue, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return WriteFile(deviceId, sourceId, sessionId, fileName, fileSize, hashValue, creationDate,
                     data, progressValue, cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Announces the file with a request carrying name, size and hash, then sends 508-byte
        /// blocks. Each block waits for an acknowledgement of its own block number.
        /// </summary>
        public WriteFileResponse WriteFile(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            string fileName, UInt32 fileSize, byte[] hashValue, string creationDate, byte[] data,
            IProgress<double> progressValue, CancellationToken cancellationToken)
        {
            bool stopTransfer = false;
            UInt32 currentBlockNumber = 0;

            progressValue.Report(0); // init progressbar 

            RPC.RPCMessage request = new RPC.RPCMessage();
            RPC.RPCMessage respMessage = new RPC.RPCMessage();

            request.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
            lock (nextMessageIdLock)
            {
                request.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            request.messageHeader.sessionId.SetValue(sessionId);
            request.messageHeader.serviceType.SetValue(5);
            request.messageHeader.serviceRequest.SetValue(3);
            request.messageHeader.deviceId.SetValue(deviceId);
            request.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            request.applicationPayload = new RPCLTWriteFileRequest();

            ((RPCLTWriteFileRequest)request.applicationPayload).fileName.SetValue(fileName);
            ((RPCLTWriteFileRequest)request.applicationPayload).fileSize.SetValue(fileSize);
            ((RPCLTWriteFileRequest)request.applicationPayload).hashValue.SetValue(hashValue);

            RPCRequest req = new RPCRequest();
            req.sent = request;

            lock (requests) requests.Add(req);

            
            byte[] binarypayload = request.GetPayload();
            last_req = binarypayload;


            Stopwatch st = Stopwatch.StartNew();

            Debug("Send RPC application type : " + request.GetApplicationType().ToString() + " MSG ID = " + request.messageHeader.msdId.GetStringValue());
            _communicator.Send(binarypayload);

            WaitResponse(cancellationToken, req);

            WriteFileResponse returnData = new WriteFileResponse();

            lock (requests) requests.Remove(req);

            if (req.receive != null && req.receive.Count > 0)
            {
                respMessage = req.receive[0];

                if (respMessage.GetApplicationType() == RPCMessage.ApplicationType.AckRWFile)
                {

                    Debug("ACK received");
                    // The announcement must be acknowledged with block 0. Any other block number
                    // aborts the transfer before any data is sent.
                    currentBlockNumber = ((RPCAckRWFile)respMessage.applicationPayload).blockNumber.GetValue();
                    if (currentBlockNumber != 0)
                    {
                        Debug("Wrong ACK");
                        returnData.errorCode = 9;
                        returnData.errorMsg = "Wrong ACK ";
                        stopTransfer = true;
                    }
                }
                else if (respMessage.GetApplicationType() == RPCMessage.ApplicationType.ErrorRWFile)
                {
                    Debug("Error on file properties");
                    returnData.errorCode = ((RPCErrorReadFile)respMessage.applicationPayload).errorCode.GetValue();
                    returnData.errorMsg = ((RPCErrorReadFile)respMessage.applicationPayload).errorMessage.GetValue();
                    stopTransfer = true;
                }
                else
                {
                    Debug("Message unknown");
                    returnData.errorCode = 9;
                    returnData.errorMsg = "Message unknown";
                    stopTransfer = true;
                }
            }
            else
            {
                Debug("Timeout ACK occurred");
                returnData.errorCode = 9;
                returnData.errorMsg = "Timeout ACK occurred";
                stopTransfer = true;
            }

            long sentdata = 0;
            byte try_nr = 0;
            Int32 lenTransfer = 0;
            while (!stopTransfer)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    Debug("Transfer interrupted by user");
                    // Every failure in this method, cancellation included, reports errorCode 9.
                    // Callers tell the causes apart by errorMsg.
                    returnData.errorCode = 9;
                    returnData.errorMsg = "Transfer interrupted by user";
                    stopTransfer = true;
                    break;
                }

                // A retry (try_nr > 0) resends the same request object with the same message id.
                // Only a fresh block takes a new id.
                if (try_nr == 0)
                {
                    request = new RPC.RPCMessage();
                    request.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
                    lock (nextMessageIdLock)
                    {
                        request.messageHeader.msdId.SetValue(this.nextMessageId++);
                    }
                    request.messageHeader.sessionId.SetValue(sessionId);
                    request.messageHeader.serviceType.SetValue(5);
                    request.messageHeader.serviceRequest.SetValue(5);
                    request.messageHeader.deviceId.SetValue(deviceId);
                    request.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

                    // Each data block holds at most 508 bytes. For example, fileSize 1200 gives
                    // blocks of 508, 508 and 184 bytes, and the 184-byte block goes out as
                    // 0x80000003.
                    lenTransfer = (Int32)Math.Min(508, fileSize - sentdata);
                    byte[] payload = new byte[lenTransfer];

                    // The offset is taken from the block number before it is incremented below, so
                    // block n+1 carries bytes n*508 onward.
                    Int32 sendshift = (Int32)currentBlockNumber * 508;

                    Buffer.BlockCopy(data,
                        sendshift,
                        payload,
                        0,
                        lenTransfer);

                    sentdata += lenTransfer;

                    // When fileSize is an exact multiple of 508, for example 1016, the last full
                    // block is not flagged. A third, empty block flagged as last follows it.
                    if (lenTransfer < 508)
                    {
                        currentBlockNumber |= 0x80000000;
                        request.applicationPayload = new RPCDataRWFile((Int16)lenTransfer);
                        // stopTransfer is set only once the device acknowledges this last
                        // block.
                        st.Stop();
                        returnData.msec_elapsed = st.ElapsedMilliseconds;
                    }
                    else
                    {
                        request.applicationPayload = new RPCDataRWFile(508);
                    }

                    ((RPCDataRWFile)request.applicationPayload).blockNumber.SetValue(++currentBlockNumber);


                    ((RPCDataRWFile)request.applicationPayload).dataArray.SetValue(payload);
                }
                if (try_nr > 4)
                {
                    stopTransfer = true;
                    Debug("Too many retries");
                    returnData.errorCode = 9;
                    returnData.errorMsg = "Too many retries";
                    break;
                }
                req = new RPCRequest();
                req.sent = request;
                lock (requests) requests.Add(req);
                
                binarypayload = request.GetPayload();
                last_req = binarypayload;
                Debug("Send RPC application type : " + request.GetApplicationType().ToString() + " MSG ID = " + request.messageHeader.msdId.GetStringValue());
                _communicator.Send(binarypayload);

                if (try_nr > 0) Debug("Retry nr : " + try_nr);

                Debug("Data sent - BlockNr: " + currentBlockNumber + "- Size: " + lenTransfer + "- MsgId: " + request.messageHeader.msdId.GetValue());

                WaitResponse(cancellationToken, req);

                lock (requests) requests.Remove(req);

                if (!stopTransfer)
                {
                    if (req.receive != null && req.receive.Count > 0)
                    {
                        respMessage = req.receive[0];

                        if (respMessage.GetApplicationType() == RPCMessage.ApplicationType.AckRWFile)
                        {
                            UInt32 RecvBlockNumber = ((RPCAckRWFile)respMessage.applicationPayload).blockNumber.GetValue();

                            Debug("ACK received: " + RecvBlockNumber);

                            if (currentBlockNumber != RecvBlockNumber)
                            {
                                // receive always holds at least one message here, so a mismatched
                                // acknowledgement always takes the retry branch.
                                if (req.receive.Count == 0)
                                {
                                    Debug("Wrong ACK");
                                    returnData.errorCode = 9;
                                    returnData.errorMsg = "Wrong ACK ";
                                    stopTransfer = true;
                                }
                                else
                                {
                                    try_nr++;
                                }

                            }
                            else
                            {
                                try_nr = 0; // every time there is a good packet it will reset the try_nr 
                                // Progress is the share of bytes acknowledged so far. For example,
                                // 1016 of 1200 bytes reports about 84.7.
                                progressValue.Report(sentdata * 100.0 / fileSize); // Report progress status
                                if ((currentBlockNumber & 0x80000000) != 0) // Last packet acknowledged
                                    stopTransfer = true;

                            }

                        }
                        else if (respMessage.GetApplicationType() == RPC.RPCMessage.ApplicationType.ErrorRWFile)
                        {
                            Debug("Error on file properties");
                            returnData.errorCode = ((RPCErrorReadFile)respMessage.applicationPayload).errorCode.GetValue();
                            returnData.errorMsg = ((RPCErrorReadFile)respMessage.applicationPayload).errorMessage.GetValue();
                            stopTransfer = true;
                        }
                        else
                        {
                            Debug("Message unknown");
                            try_nr++;
                        }

                    }
                    else
                    {

                        if (!stopTransfer)
                        {
                            try_nr++;
                            Debug("Retry nr : " + try_nr);
                        }
                    }
                }
            }

            return returnData;
        }

        public async Task<ReadDirectoryContentResponse> ReadDirectoryContentAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            string fileName, IProgress<double> progressValue, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ReadDirectoryContent(deviceId, sourceId, sessionId, fileName, progressValue, cancellationToken);
            }, cancellationToken);
        }
        /// <summary>
        /// Reads a directory listing with the same block and acknowledgement scheme as ReadFile.
        /// The listing ends only on a block with the top bit set.
        /// </summary>
        public ReadDirectoryContentResponse ReadDirectoryContent(UInt16 deviceId, byte _sourceId, UInt16 sessionId, string fileName, IProgress<double> progressValue, CancellationToken cancellationToken)
        {
            bool stopTransfer = false;

            progressValue.Report(0); // init progressbar 

            List<byte[]> readdata = new List<byte[]>();

            UInt32 currentBlockNumber = 0;

            RPC.RPCMessage message = new RPC.RPCMessage();

            ReadDirectoryContentResponse response = new ReadDirectoryContentResponse();

            Int32 headerPayloadSubstrate = Marshal.SizeOf(currentBlockNumber); // File transfer header size
            Int32 payloadSubstrate = 8; // APP ID and NBLK payload size

            byte try_nr = 0;

            // The outer loop restarts the listing from the directory request. The try_nr > 4 check
            // below ends it after five failures, before the sixth send.
            while (!stopTransfer && try_nr <= 5)
            {
                currentBlockNumber = 0;
                readdata.Clear();
                message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
                lock (nextMessageIdLock)
                {

                    message.messageHeader.msdId.SetValue(this.nextMessageId++);
                }
                message.messageHeader.sessionId.SetValue(sessionId);
                message.messageHeader.serviceType.SetValue(5);
                message.messageHeader.serviceRequest.SetValue(4);
                message.messageHeader.deviceId.SetValue(deviceId);
                message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

                message.applicationPayload = new RPCReadDirectoryContentRequest();

                ((RPCReadDirectoryContentRequest)message.applicationPayload).pathName.SetValue(fileName);

                if (try_nr > 4)
                {
                    stopTransfer = true;
                    Debug("Too many retries");
                    response.errorMsg = "Too many retries";
                    break;
                }

                RPCRequest req = new RPCRequest();
                req.sent = message;

                lock (requests) requests.Add(req);

                byte[] binarypayload = message.GetPayload();
                last_req = binarypayload;

                Stopwatch st = Stopwatch.StartNew();

                Debug("Sent ReadDirectoryRequest");
                Debug("Send RPC application type : " + message.GetApplicationType().ToString() + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
                _communicator.Send(binarypayload);

                WaitResponse(cancellationToken, req);

                response.errorMsg = "";

                st.Stop();
                response.msec_elapsed = st.ElapsedMilliseconds;

                lock (requests) requests.Remove(req);

                if (req.receive != null && req.receive.Count > 0)
                {
                    message = req.receive[0];
                    if (message.GetApplicationType() == RPCMessage.ApplicationType.DataRWFile)
                    {
                        UInt32 RecvBlockNumber = ((RPCDataRWFile)message.applicationPayload).blockNumber.GetValue();

                        Int32 payload = Math.Max(0, message.Length - payloadSubstrate - headerPayloadSubstrate);

                        // Block 1 is expected first. A wrong first block is only logged and does
                        // not count as a retry, so the outer loop sends the request again.
                        if ((RecvBlockNumber & ~0x80000000) != currentBlockNumber + 1)
                        {
                            Debug("Wrong Data received packet  number: " + (currentBlockNumber & ~0x80000000) + " Last Packet = " + ((currentBlockNumber & 0x80000000) != 0) + " with byte size: " + payload);
                        }
                        else
                        {
                            currentBlockNumber = RecvBlockNumber;

                            Debug("Data received packet  number: " + (currentBlockNumber & ~0x80000000) + " Last Packet = " + ((currentBlockNumber & 0x80000000) != 0) + " with byte size: " + payload);

                            byte[] data = ((RPCDataRWFile)message.applicationPayload).dataArray.GetValue().ToArray();

                            Array.Resize(ref data, payload);

                            readdata.Add(data);

                            if ((currentBlockNumber & 0x80000000) != 0) // End of ReadDir transfer
                            {
                                response.data = readdata.SelectMany(a => a).ToArray(); // Compose the file
                                stopTransfer = true;
                                break;
                            }
                        }

                    }
                    else
                    {
                        try_nr++;
                        Debug("Retry nr : " + try_nr);
                    }
                }
                else
                {
                    try_nr++;
                    Debug("Retry nr : " + try_nr);
                }

                // Every good block is acknowledged to get the next one. currentBlockNumber > 0
                // keeps this loop from running until the first block has arrived.
                while (!stopTransfer && currentBlockNumber > 0)
                {
                    message = new RPC.RPCMessage(); // message sent
                    message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
                    lock (nextMessageIdLock)
                    {

                        message.messageHeader.msdId.SetValue(this.nextMessageId++);
                    }
                    message.messageHeader.sessionId.SetValue(sessionId);
                    message.messageHeader.serviceType.SetValue(5);
                    message.messageHeader.serviceRequest.SetValue(6);
                    message.messageHeader.deviceId.SetValue(deviceId);
                    message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

                    message.applicationPayload = new RPCAckRWFile();

                    ((RPCAckRWFile)message.applicationPayload).blockNumber.SetValue(currentBlockNumber);

                    req = new RPCRequest();

                    req.sent = message;

                    lock (requests) requests.Add(req);


                    binarypayload = message.GetPayload();
                    last_req = binarypayload;

                    _communicator.Send(binarypayload);

                    Debug("sent ACK with BN : " + BitConverter.ToString(message.applicationPayload.GetPayload(), 0, 4)
                        + "- MsgId: " + message.messageHeader.msdId.GetValue());

                    // The acknowledgement of the flagged last block is sent without waiting for a
                    // reply, since the device has no more blocks to send.
                    if ((currentBlockNumber & 0x80000000) != 0)
                    {
                        stopTransfer = true;

                        lock (requests) requests.Remove(req);
                        break;
                    }

                    WaitResponse(cancellationToken, req);

                    lock (requests) requests.Remove(req);
                    if (!stopTransfer && req.receive != null && req.receive.Count > 0)
                    {
                        message = req.receive[0];
                        if (message.GetApplicationType() == RPCMessage.ApplicationType.DataRWFile)
                        {
                            UInt32 RecvBlockNumber = ((RPCDataRWFile)message.applicationPayload).blockNumber.GetValue();

                            Int32 payload = Math.Max(0, message.Length - payloadSubstrate - headerPayloadSubstrate);

                            if ((RecvBlockNumber & ~0x80000000) == currentBlockNumber + 1)
                            {
                                try_nr = 0; // every time there is a good packet it will reset the try_nr 
                                currentBlockNumber = RecvBlockNumber;

                                Debug("Data received packet  number: " + (currentBlockNumber & ~0x80000000) + " Last Packet = " + ((currentBlockNumber & 0x80000000) != 0) + " with byte size: " + payload);

                                byte[] data = ((RPCDataRWFile)message.applicationPayload).dataArray.GetValue().ToArray();

                                Array.Resize(ref data, payload);

                                readdata.Add(data);

                                if ((currentBlockNumber & 0x80000000) != 0) // End of ReadDir transfer
                                {
                                    st.Stop();
                                    response.msec_elapsed = st.ElapsedMilliseconds;
                                    response.data = readdata.SelectMany(a => a).ToArray(); // Compose the file
                                    stopTransfer = true;
                                    break;
                                }
                            }
                            else
                            {
                                try_nr++;
                                Debug("Retry nr : " + try_nr);
                                Debug("Wrong Data received packet  number: " + (currentBlockNumber & ~0x80000000) + " Last Packet = " + ((currentBlockNumber & 0x80000000) != 0) + " with byte size: " + payload);

                                // A wrong block breaks back to the outer loop, and the outer loop
                                // starts the whole listing again from the directory request.
                                break;
                            }
                        }
                        else
                        {
                            Debug("Error on data retrieved");
                            response.errorMsg = "Error on data retrieved";
                            try_nr++;
                            Debug("Retry nr : " + try_nr);
                            break;
                        }

                    }
                    else if (!stopTransfer)
                    {

                        try_nr++;
                        Debug("Retry nr : " + try_nr);
                        break;
                    }
                }
            }

            return response;
        } // end readdir

        public async Task<TestServiceResponse> TestServiceEchoAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            byte[] echoMessage, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return TestServiceEcho(deviceId, sourceId, sessionId, echoMessage,
                    cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Sends echoMessage and returns what the device echoes back, trimmed to the reply's data
        /// length.
        /// </summary>
        public TestServiceResponse TestServiceEcho(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            byte[] echoMessage, CancellationToken cancellationToken)
        {
            TestServiceResponse response = new TestServiceResponse();

            RPCMessage message = new RPCMessage();

            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(255);
            message.messageHeader.serviceRequest.SetValue(1);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            message.applicationPayload = new RPCTestService((Int16)echoMessage.Length);
            ((RPCTestService)message.applicationPayload).dataArray.SetValue(echoMessage);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();

            Debug("Send RPC application type : " + message.GetApplicationType().ToString() + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);
            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.TestServiceResponse)
                {
                    sw.Stop();
                    response.msec_elapsed = sw.ElapsedMilliseconds;

                    // The 8 bytes of header fields are subtracted so the echoed array is cut to
                    // the data actually returned. Math.Max stops a short reply from going
                    // negative.
                    Int32 payloadSize = Math.Max(0, message.Length - 8);
                    response.echoedMessage = ((RPCTestService)message.applicationPayload).dataArray.GetValue().ToArray();
                    Array.Resize(ref response.echoedMessage, payloadSize);
                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    response.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }
            }

            return response;
        }

        public async Task<TestServiceResponse> TestErrorAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
        byte serviceType, byte serviceRequest, byte[] echoMessage, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return TestError(deviceId, sourceId, sessionId, serviceType, serviceRequest, echoMessage,
                    cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Sends any service type and request code with an echo body. Unsupported codes can be sent
        /// to see the error reply the device returns.
        /// </summary>
        public TestServiceResponse TestError(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            byte serviceType, byte serviceRequest, byte[] echoMessage, CancellationToken cancellationToken)
        {
            TestServiceResponse returnData = new TestServiceResponse();
            RPCMessage message = new RPCMessage();

            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(serviceType);
            message.messageHeader.serviceRequest.SetValue(serviceRequest);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            message.applicationPayload = new RPCTestService((Int16)echoMessage.Length);
            ((RPCTestService)message.applicationPayload).dataArray.SetValue(echoMessage);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();
            Debug("Send RPC application type : " + message.GetApplicationType().ToString() + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);
            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.TestServiceResponse)
                {
                    sw.Stop();
                    returnData.msec_elapsed = sw.ElapsedMilliseconds;

                    Int32 payloadSize = Math.Max(0, message.Length - 8);
                    returnData.echoedMessage = ((RPCTestService)message.applicationPayload).dataArray.GetValue().ToArray();
                    Array.Resize(ref returnData.echoedMessage, payloadSize);
                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    returnData.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }
            }

            return returnData;
        }

        /// <summary>
        /// The token is not passed to Task.Run. Only the wait inside ExternalRequest observes
        /// cancellation.
        /// </summary>
        public async Task<List<byte[]>> ExternalRequestAsync(byte[] rpcData,
            CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ExternalRequest(rpcData
                    , cancellationToken);
            });
        }
        /// <summary>
        /// rpcData is sent as a complete message, keeping whatever message id it already carries.
        /// That id is not taken from the counter, so it shares the one-byte id space with counted
        /// requests.
        /// </summary>
        public List<byte[]> ExternalRequest(byte[] rpcData, CancellationToken cancellationToken)
        {
            List<byte[]> returnValue = new List<byte[]>();

            RPCMessage message = new RPCMessage();

            message.SetPayload(ref rpcData);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            message.messageHeader.deviceId.GetValue();


            Debug("Send RPC application type : " + message.GetApplicationType().ToString() + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(message.GetPayload());

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            // All messages that arrived for this id during the wait are returned as raw payloads.
            // An empty list means no reply came.
            for (Int32 i = 0; i < request.receive.Count; i++)
            {
                returnValue.Add(request.receive[i].GetPayload());
            }

            return returnValue;
        }

        public async Task<ReadInterfaceVersionResponse> ReadInterfaceVersionAsync(UInt16 deviceId, byte sourceId,
            UInt16 sessionId, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ReadInterfaceVersion(deviceId, sourceId, sessionId,
                    cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Reads hardware, module, bootloader, application and configuration ids plus the list of
        /// interface versions.
        /// </summary>
        public ReadInterfaceVersionResponse ReadInterfaceVersion(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            CancellationToken cancellationToken)
        {
            ReadInterfaceVersionResponse response = new ReadInterfaceVersionResponse();
            RPC.RPCMessage message = new RPC.RPCMessage();

            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(1);
            message.messageHeader.serviceRequest.SetValue(1);
            message.messageHeader.deviceId.SetValue(deviceId);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();
            Debug("Send RPC application type : " + message.GetApplicationType().ToString()
                + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.ReadInterfaceResponse)
                {
                    response.numInterfaces = ((RPCReadInterfaceResponse)message.applicationPayload).numberOfInterfaces.GetValue();

                    // The loop is bounded by both the announced count and the parsed list, so a
                    // count larger than the list cannot index past its end.
                    for (Int16 i = 0; i < response.numInterfaces && i < ((RPCReadInterfaceResponse)message.applicationPayload).interfacesList.Count; i++)
                    {
                        ReadInterfaceVersionResponse.InterfaceIdRecord record = new ReadInterfaceVersionResponse.InterfaceIdRecord();

                        record.interfaceId = ((RPCReadInterfaceResponse)message.applicationPayload).interfacesList[i].interfaceId.GetValue();
                        record.version = ((RPCReadInterfaceResponse)message.applicationPayload).interfacesList[i].version.GetValue();
                        response.interfaces.Add(record);
                    }

                    response.hwId = ((RPCReadInterfaceResponse)message.applicationPayload).hardwareId.GetValue();
                    response.commModuleId = ((RPCReadInterfaceResponse)message.applicationPayload).commModuleId.GetValue();
                    response.bootloaderId = ((RPCReadInterfaceResponse)message.applicationPayload).bootloaderId.GetValue();
                    response.applicationId = ((RPCReadInterfaceResponse)message.applicationPayload).applicationId.GetValue();
                    response.cdfFormat = ((RPCReadInterfaceResponse)message.applicationPayload).cdfFormat.GetValue();
                    response.cdfVersion = ((RPCReadInterfaceResponse)message.applicationPayload).cdfVersion.GetValue();
                    response.swVersion = ((RPCReadInterfaceResponse)message.applicationPayload).swVersion.GetValue();

                    response.cdfId = ((RPCReadInterfaceResponse)message.applicationPayload).cdfIdentifier.GetStringValue();
                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    response.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }

                sw.Stop();
                response.msec_elapsed = sw.ElapsedMilliseconds;
            }

            return response;
        }

        public async Task<ReadStatusInfoResponse> ReadStatusInfoAsync(UInt16 deviceId, byte sourceId,
            UInt16 sessionId, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ReadStatusInfo(deviceId, sourceId, sessionId,
                    cancellationToken);
            }, cancellationToken);
        }

        public ReadStatusInfoResponse ReadStatusInfo(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            CancellationToken cancellationToken)
        {
            ReadStatusInfoResponse response = new ReadStatusInfoResponse();

            RPCMessage message = new RPCMessage();
            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(1);
            message.messageHeader.serviceRequest.SetValue(2);
            message.messageHeader.deviceId.SetValue(deviceId);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();
            Debug("Send RPC application type : " + message.GetApplicationType().ToString()
                + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.ReadStatusResponse)
                {
                    response.configurationTag = ((RPCReadStatusInfoResponse)message.applicationPayload).configurationTag.GetValue();
                    response.settingTag = ((RPCReadStatusInfoResponse)message.applicationPayload).settingTag.GetValue();
                    response.runtimeTag = ((RPCReadStatusInfoResponse)message.applicationPayload).runtimeTag.GetValue();
                    response.alarmHistoryTag = ((RPCReadStatusInfoResponse)message.applicationPayload).alarmHistoryTag.GetValue();
                    response.eventHistoryTag = ((RPCReadStatusInfoResponse)message.applicationPayload).eventHistoryTag.GetValue();
                    response.overallAlarmStatus = ((RPCReadStatusInfoResponse)message.applicationPayload).overallAlarmStatus.GetValue();

                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    response.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }

                sw.Stop();
                response.msec_elapsed = sw.ElapsedMilliseconds;
            }

            return response;
        }

        public async Task<GetDeviceIdResponse> GetDeviceIdAsync(UInt16 deviceId, byte sourceId,
            UInt16 sessionId, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return GetDeviceId(deviceId, sourceId, sessionId,
                    cancellationToken);
            }, cancellationToken);
        }

        public GetDeviceIdResponse GetDeviceId(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            CancellationToken cancellationToken)
        {
            GetDeviceIdResponse response = new GetDeviceIdResponse();

            RPCMessage message = new RPCMessage();
            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(1);
            message.messageHeader.serviceRequest.SetValue(6);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();
            Debug("Send RPC application type : " + message.GetApplicationType().ToString()
                + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.GetDeviceIdResponse)
                {
                    RPCGetDeviceIdResponse rpc_response = (RPCGetDeviceIdResponse)message.applicationPayload;
                    response.deviceId = rpc_response.deviceId.GetValue();
                    response.state = rpc_response.state.GetValue();

                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    response.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }

                sw.Stop();
                response.msec_elapsed = sw.ElapsedMilliseconds;
            }

            return response;
        }

        public async Task<SetDeviceIdResponse> SetDeviceIdAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            UInt16 newDeviceId, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return SetDeviceId(deviceId, sourceId, sessionId, newDeviceId,
                    cancellationToken);
            }, cancellationToken);
        }

        public SetDeviceIdResponse SetDeviceId(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            UInt16 newDeviceId, CancellationToken cancellationToken)
        {
            SetDeviceIdResponse response = new SetDeviceIdResponse();

            RPCMessage message = new RPCMessage();
            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(1);
            message.messageHeader.serviceRequest.SetValue(7);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            message.applicationPayload = new RPCSetDeviceIdRequest();

            ((RPCSetDeviceIdRequest)message.applicationPayload).deviceId.SetValue(newDeviceId);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();
            Debug("Send RPC application type : " + message.GetApplicationType().ToString()
                + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.SetDeviceIdResponse)
                {
                    RPCSetDeviceIdResponse rpc_response = (RPCSetDeviceIdResponse)message.applicationPayload;
                    response.state = rpc_response.state.GetValue();

                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    response.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }
                sw.Stop();
                response.msec_elapsed = sw.ElapsedMilliseconds;
            }

            return response;
        }

        public async Task<TimeSyncResponse> TimeSyncAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            UInt32 currentTimeSec, SByte currentTimeDS, UInt32 curreNextDsChangeSec, SByte curreNextDsChangeDS,
            CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return TimeSync(deviceId, sourceId, sessionId, currentTimeSec, currentTimeDS,
                    curreNextDsChangeSec, curreNextDsChangeDS, cancellationToken);
            }, cancellationToken);
        }

        public TimeSyncResponse TimeSync(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            UInt32 currentTimeSec, SByte currentTimeDS, UInt32 curreNextDsChangeSec, SByte curreNextDsChangeDS,
            CancellationToken cancellationToken)
        {
            TimeSyncResponse response = new TimeSyncResponse();

            RPCMessage message = new RPCMessage();
            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(1);
            message.messageHeader.serviceRequest.SetValue(5);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            message.applicationPayload = new RPCTimeSyncRequest();

            ((RPCTimeSyncRequest)message.applicationPayload).currentTime.time.SetValue(currentTimeSec);
            ((RPCTimeSyncRequest)message.applicationPayload).currentTime.daylightSavingOffset.SetValue(currentTimeDS);
            ((RPCTimeSyncRequest)message.applicationPayload).nextDsChange.time.SetValue(curreNextDsChangeSec);
            ((RPCTimeSyncRequest)message.applicationPayload).nextDsChange.daylightSavingOffset.SetValue(curreNextDsChangeDS);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();
            Debug("Send RPC application type : " + message.GetApplicationType().ToString()
                + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.TimeSyncResponse)
                {
                    RPCTimeSyncResponse rpc_response = (RPCTimeSyncResponse)message.applicationPayload;
                    response.state = rpc_response.state.GetValue();

                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    response.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }
                sw.Stop();
                response.msec_elapsed = sw.ElapsedMilliseconds;
            }

            return response;
        }

        public async Task<WinkResponse> WinkCommandAsync(UInt16 deviceId, byte sourceId,
            UInt16 sessionId, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return WinkCommand(deviceId, sourceId, sessionId, cancellationToken);
            }, cancellationToken);
        }

        public WinkResponse WinkCommand(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            CancellationToken cancellationToken)
        {
            WinkResponse response = new WinkResponse();

            RPCMessage message = new RPCMessage();
            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);

            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(1);
            message.messageHeader.serviceRequest.SetValue(3);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);



            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;

            
            Stopwatch sw = Stopwatch.StartNew();
            Debug("Send RPC application type : " + message.GetApplicationType().ToString()
                + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.WinkResponse)
                {
                    RPCWinkResponse rpc_response = (RPCWinkResponse)message.applicationPayload;
                    response.state = rpc_response.state.GetValue();

                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    response.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }
                sw.Stop();
                response.msec_elapsed = sw.ElapsedMilliseconds;
            }

            return response;
        }

        /// <summary>
        /// The token is not given to Task.Run. The read still starts and only the reply wait sees
        /// cancellation.
        /// </summary>
        public async Task<ReadEventlogResponse> ReadEventlogAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            UInt32 EventId, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ReadEventlog(deviceId, sourceId, sessionId, EventId, cancellationToken);
            });
        }

        public ReadEventlogResponse ReadEventlog(UInt16 deviceId, byte _sourceId, UInt16 sessionId,
            UInt32 EventId, CancellationToken cancellationToken)
        {
            ReadEventlogResponse returnValue = new ReadEventlogResponse();
            RPCMessage message = new RPCMessage();

            message.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
            lock (nextMessageIdLock)
            {

                message.messageHeader.msdId.SetValue(this.nextMessageId++);
            }
            message.messageHeader.sessionId.SetValue(sessionId);
            message.messageHeader.serviceType.SetValue(4);
            message.messageHeader.serviceRequest.SetValue(1);
            message.messageHeader.deviceId.SetValue(deviceId);
            message.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Request);

            message.applicationPayload = new RPCLTReadEventlogRequest();
            ((RPCLTReadEventlogRequest)message.applicationPayload).EventId.SetValue(EventId);

            RPCRequest request = new RPCRequest();
            request.sent = message;

            lock (requests) requests.Add(request);

            byte[] payload = message.GetPayload();
            last_req = payload;
            Stopwatch sw = Stopwatch.StartNew();

            Debug("Send RPC application type : " + message.GetApplicationType().ToString() + " MSG ID = " + message.messageHeader.msdId.GetStringValue());
            _communicator.Send(payload);

            WaitResponse(cancellationToken, request);

            lock (requests) requests.Remove(request);

            if (request.receive != null && request.receive.Count > 0)
            {
                message = request.receive[0];

                if (message.GetApplicationType() == RPCMessage.ApplicationType.ReadEventlogResponse)
                {
                    List<RPCLTReadEventlogResponse.RPCEventlogProperty> ep = ((RPCLTReadEventlogResponse)request.receive[0].applicationPayload).Properties;
                    sw.Stop();
                    returnValue.EventId = ((RPCLTReadEventlogResponse)request.receive[0].applicationPayload).EventId.GetValue();
                    returnValue.EventType = ((RPCLTReadEventlogResponse)request.receive[0].applicationPayload).EventType.GetValue();
                    returnValue.timeStamp = ((RPCLTReadEventlogResponse)request.receive[0].applicationPayload).TimeStamp.GetStringValue();
                    returnValue.NumberOfProperties = ((RPCLTReadEventlogResponse)request.receive[0].applicationPayload).NumberOfProperties.GetValue();
                    // dst is the daylight-saving offset of the event timestamp.
                    returnValue.dst = ((RPCLTReadEventlogResponse)request.receive[0].applicationPayload).TimeStamp.dltSec;

                    // Properties are bounded by both the announced count and the parsed list.
                    for (Int16 i = 0; i < returnValue.NumberOfProperties && i < ep.Count; i++)
                    {
                        ReadEventlogResponse.EventProperty eProp = new ReadEventlogResponse.EventProperty();
                        eProp.PropertyId = ep[i].PropertyId.GetValue();
                        eProp.DataType = ep[i].DataType.GetValue();
                        eProp.value = ep[i].Value.GetStringValue();

                        returnValue.Properties.Add(eProp);
                    }
                }
                else if (message.GetApplicationType() == RPCMessage.ApplicationType.ErrorResponse)
                {
                    returnValue.generalErrorId = (SByte)(((RPCErrorResponse)message.applicationPayload).errorId.GetValue());
                }
            }
            // Elapsed time is read even when no reply came, so a timeout reports roughly the full
            // wait.
            returnValue.msec_elapsed = sw.ElapsedMilliseconds;
            return returnValue;
        }

        public async Task<ReadEventlogResponseList> ReadEventlogListAsync(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            UInt32 EventId, UInt32 maxEvents, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                return ReadEventlogList(deviceId, sourceId, sessionId, EventId, maxEvents, cancellationToken);
            });
        }


        /// <summary>
        /// Walks the event log backwards one event per request, from EventId down. It stops at
        /// event id 0, on cancellation, on an error reply, or after maxEvents requests. For
        /// example, starting at 100 with three events read requests 100, then 99, then 98 when each
        /// reply echoes the id asked for.
        /// </summary>
        public ReadEventlogResponseList ReadEventlogList(UInt16 deviceId, byte sourceId, UInt16 sessionId,
            UInt32 EventId, UInt32 maxEvents, CancellationToken cancellationToken)
        {

            ReadEventlogResponseList returnValue = new ReadEventlogResponseList();

            ReadEventlogResponse tmp_response;
            Stopwatch sw = Stopwatch.StartNew();
            // -1 means no error. It is replaced only when an event read returns an error.
            returnValue.generalErrorId = -1;

            for (int i = 0; i < maxEvents; i++)
            {
                tmp_response = ReadEventlog(deviceId, sourceId, sessionId, EventId, cancellationToken);
                if (tmp_response != null)
                {
                    if (tmp_response.generalErrorId == -1)
                    {
                        returnValue.Response.Add(tmp_response);
                        if (tmp_response.EventId == 0 || cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }
                        else
                        {
                            // The next request asks for the event just before the one returned,
                            // not the one requested.
                            EventId = tmp_response.EventId - 1;
                        }
                    }
                    else
                    {
                        returnValue.generalErrorId = tmp_response.generalErrorId;
                        break;
                    }
                }
            }
            sw.Stop();
            returnValue.msec_elapsed = sw.ElapsedMilliseconds;
            return returnValue;
        }
    }


// These classes are built from their own files in this folder; this repeated copy stays out of the build.
#if RPC_MANAGER_TAIL
    public class ReadAlarmHistoryResponse
    {
        public UInt32 id { get; set; }

        public UInt16 alarmId { get; set; }
        public Byte type { get; set; }
        public String timeStamp { get; set; }
        public String timeStampOff { get; set; }
        public Byte priority { get; set; }
        public Byte group { get; set; }
        public String text { get; set; }
        public UInt16 id_duplication { get; set; }
        public Byte nr_properties { get; set; }
        /// <summary>
        /// -1 means no error reply was received. Otherwise it holds the device's error id.
        /// </summary>
        public SByte generalErrorId = -1;

        public List<AlarmProperty> properties = new List<AlarmProperty>();

        public struct AlarmProperty
        {
            public UInt32 id { get; set; }
            public Byte dataType { get; set; }
            public string value { get; set; }
        }

        public Int64 msec_elapsed { get; set; }
        public String errorMessage { get; set; }

        /// <summary>
        /// time holds the moment this object was built, in UTC, not a device timestamp.
        /// </summary>
        public ReadAlarmHistoryResponse()
        {
            time = DateTime.UtcNow;
            id = 0;
            msec_elapsed = 0;
            alarmId = 0;
            type = 0;
            timeStamp = "";
            timeStampOff = "";
            priority = 0;
            group = 0;
            text = "";
            nr_properties = 0;
        }

        public DateTime time { get; set; }
    }

    public class ReadLogItemsResponsePoint
    {
        public UInt64 id { get; set; }

        public UInt16 logId { get; set; }
        public UInt32 parameterId { get; set; }
        public UInt16 type { get; set; }
        public UInt16 rate { get; set; }
        public String firstSample { get; set; }
        public String path { get; set; }

        public Int64 msec_elapsed { get; set; }

        public String errorMessage { get; set; }
        public SByte generalErrorId = -1;

        public ReadLogItemsResponsePoint()
        {
            id = 0;
            msec_elapsed = 0;
            logId = 0;
            parameterId = 0;
            type = 0;
            rate = 0;
            firstSample = "";
            path = null;
            errorMessage = "";
        }
    }

    public class ReadLogDataResponse
    {
        public SByte generalErrorId = -1;

        public String errorMessage { get; set; }

        public UInt16 dataType { get; set; }
        public UInt16 errorNumber { get; set; }
        public Int64 msec_elapsed { get; set; }

        public struct HistoryPoint
        {
            public string value { get; set; }
            public string time { get; set; }

            /// <summary>
            /// Private, so nothing outside this struct can read it. It throws if time is not in the
            /// exact given format.
            /// </summary>
            DateTime Time
            {
                get
                {
                    return DateTime.ParseExact(time, "yyyy-MM-dd HH:mm:ss", null);
                }
            }
        }

        public List<HistoryPoint> points = new List<HistoryPoint>();

        public ReadLogDataResponse()
        {
            dataType = 0;
            errorNumber = 0;
            msec_elapsed = 0;
            errorMessage = "";
        }
    }

    public class ReadParameterValueRequestItem
    {
        public UInt32 id { get; set; }
    }

    public class ReadParameterValuesResponseItem
    {
        public UInt32 id { get; set; }
        public Byte dataType { get; set; }
        public Byte status { get; set; }
        public string value { get; set; }

        public Int64 msec_elapsed { get; set; }
        public String errorMessage { get; set; }
        public SByte generalErrorId = -1;

        public ReadParameterValuesResponseItem()
        {
            id = 0;
            dataType = 0;
            status = 0;
            // value starts as the text "0", so an error item still has a numeric-looking value.
            value = "0";
            msec_elapsed = 0;
            errorMessage = "";
        }
    }

    public class WriteParameterValueRequestItem
    {
        public UInt32 id { get; set; }
        public Byte dataType { get; set; }
        public string value { get; set; }
    }

    public class WriteParameterValuesResponseItem
    {
        public UInt32 id { get; set; }
        public Byte status { get; set; }

        public Int64 msec_elapsed { get; set; }
        public String errorMessage { get; set; }

        public SByte generalErrorId = -1;

        public WriteParameterValuesResponseItem()
        {
            id = 0;
            status = 0;
            msec_elapsed = 0;
            errorMessage = "";
        }
    }

    public class BasicEKCAuthorizationResponse
    {
        public UInt16 session { get; set; }
        public byte level { get; set; }
        public Int64 msec_elapsed { get; set; }
        public Byte error_status { get; set; }
        public String errorMessage { get; set; }

        public SByte generalErrorId = -1;

        public BasicEKCAuthorizationResponse()
        {
            session = 0;
            level = 0;
            msec_elapsed = 0;
            error_status = 0;
            errorMessage = "";
        }
    }

    public class EndBasicEKCAuthorizationResponse
    {
        public Byte status { get; set; }
        public Int64 msec_elapsed { get; set; }
        public String errorMessage { get; set; }
        public SByte generalErrorId = -1;

        public EndBasicEKCAuthorizationResponse()
        {
            status = 0;
            msec_elapsed = 0;
            errorMessage = "";
        }
    }

    public class WriteFileResponse
    {
        public UInt32 errorCode { get; set; }
        public string errorMsg { get; set; }
        public Int64 msec_elapsed { get; set; }

        public WriteFileResponse()
        {
            errorCode = 0;
            errorMsg = "";
            msec_elapsed = 0;
        }
    }

    public class ReadFileResponse
    {
        public UInt32 errorCode { get; set; }
        public string errorMsg { get; set; }
        public Int64 msec_elapsed { get; set; }
        public byte[] data { get; set; }
        public UInt32 fileSize { get; set; }

        public ReadFileResponse()
        {
            errorCode = 0;
            errorMsg = "";
            msec_elapsed = 0;
            fileSize = 0;
        }
    }

    public class ReadDirectoryContentResponse
    {
        public UInt32 errorCode { get; set; }
        public string errorMsg { get; set; }
        public Int64 msec_elapsed { get; set; }
        public SByte generalErrorId = -1;
        public byte[] data { get; set; }
    }

    public class TestServiceResponse
    {
        public byte[] echoedMessage;
        public Int64 msec_elapsed { get; set; }
        public String errorMessage { get; set; }
        public SByte generalErrorId = -1;
    }

    public class ReadInterfaceVersionResponse
    {
        public UInt32 hwId { get; set; }
        public UInt32 commModuleId { get; set; }
        public UInt32 bootloaderId { get; set; }
        public UInt32 applicationId { get; set; }
        public UInt32 cdfFormat { get; set; }
        public UInt32 cdfVersion { get; set; }
        public UInt32 swVersion { get; set; }
        public string cdfId { get; set; }
        public Int64 msec_elapsed { get; set; }
        public UInt16 numInterfaces { get; set; }

        public SByte generalErrorId = -1;

        public List<InterfaceIdRecord> interfaces = new List<InterfaceIdRecord>();

        public struct InterfaceIdRecord
        {
            public UInt32 interfaceId { get; set; }
            public Byte version { get; set; }
        }
    }

    public class ReadStatusInfoResponse
    {
        public UInt32 configurationTag { get; set; }
        public UInt32 settingTag { get; set; }
        public UInt32 runtimeTag { get; set; }
        public UInt32 alarmHistoryTag { get; set; }
        public UInt32 eventHistoryTag { get; set; }
        public byte overallAlarmStatus { get; set; }
        public UInt16 serialNumber { get; set; }
        public Int64 msec_elapsed { get; set; }
        public SByte generalErrorId = -1;
    }

    public class GetDeviceIdResponse
    {
        public UInt16 deviceId { get; set; }
        public byte state { get; set; }
        public Int64 msec_elapsed { get; set; }
        public SByte generalErrorId = -1;
    }

    public class SetDeviceIdResponse
    {
        public byte state { get; set; }
        public Int64 msec_elapsed { get; set; }
        public SByte generalErrorId = -1;
    }

    public class TimeSyncResponse
    {
        public byte state { get; set; }
        public Int64 msec_elapsed { get; set; }
        public SByte generalErrorId = -1;
    }

    public class WinkResponse
    {
        public byte state { get; set; }
        public Int64 msec_elapsed { get; set; }
        public SByte generalErrorId = -1;
    }

    public class ReadEventlogResponse
    {
        public UInt32 EventId { get; set; }
        public Byte EventType { get; set; }
        public String timeStamp { get; set; }
        public Int16 dst { get; set; }
        public Byte NumberOfProperties { get; set; }
        public Int64 msec_elapsed { get; set; }
        public String errorMessage { get; set; }
        public SByte generalErrorId = -1;



        public struct EventProperty
        {
            public UInt32 PropertyId { get; set; }
            public Byte DataType { get; set; }
            public string value { get; set; }
        }

        public List<EventProperty> Properties = new List<EventProperty>();
    }

    public class ReadEventlogResponseList
    {
        public List<ReadEventlogResponse> Response = new List<ReadEventlogResponse>();
        public SByte generalErrorId { get; set; }
        public String errorMessage { get; set; }

        public Int64 msec_elapsed = 0;

    }
#endif
}
