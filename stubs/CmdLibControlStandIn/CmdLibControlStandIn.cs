// Stand-in: the program that uses this library implements ICmdLibControl; it is not rebuilt here.
// This plain stand-in holds one event broker and raises the six kinds of events on the topics
// that the broker keeps for this instance; every other member throws NotSupportedException.
using System;
using System.Collections.Generic;
using Intel.Composite.Interface;
using Intel.DAL.Common.BinaryUtilities;
using Intel.DAL.Common.IState;
using Intel.DAL.Builders;
using Intel.DAL.Services.CommandsLibrary.Common;
using Intel.DAL.Services.Job;
using Intel.DAL.Services.RegBus;
using Intel.DAL.Services.TargetTopology;

namespace CommandsLibraryStandIn
{
    public class CmdLibControlStandIn : ICmdLibControl
    {
        private readonly ServiceRegistry _serviceBroker = new ServiceRegistry();

        public CmdLibControlStandIn()
        {
            _serviceBroker.Register<IEventBroker>(new EventBroker());
        }

        public IServiceRegistry ServiceBroker
        {
            get { return _serviceBroker; }
        }

        private void _Publish<TEventTopic, TPayload>(TPayload args) where TEventTopic : CompositeEvent<TPayload>
        {
            _serviceBroker.GetService<IEventBroker>().GetEventByDiscriminatorInstance<TEventTopic, ICmdLibControl>(this).Publish(args);
        }

        #region eventHandling

        public void RunControlEventOccurred(int iEvent, int iDebugPort, int iScanChain, int iDeviceID)
        {
            _Publish<RunControlEventTopic, RunControlEventArgs>(new RunControlEventArgs(iEvent, iDebugPort, iScanChain, iDeviceID));
        }

        public void HardwareEventOccurred(int iEvent, int iDebugPort, BitData PModeValue)
        {
            _Publish<HardwareEventTopic, HardwareEventArgs>(new HardwareEventArgs(iEvent, iDebugPort, PModeValue));
        }

        /// <summary>
        /// The stand-in's domains carry no debug port, so the args report port 0.
        /// </summary>
        public void ReconfigEventOccurred(int iEvent, PNodeDomain domain, bool treesChanged)
        {
            _Publish<ReconfigEventTopic, ReconfigEventArgs>(new ReconfigEventArgs(iEvent, 0, treesChanged));
        }

        public void BreakEventOccurred(string msg)
        {
            _Publish<BreakEventTopic, BreakEventArgs>(new BreakEventArgs(msg));
        }

        public void ErrorEventOccurred(string msg)
        {
            _Publish<ErrorEventTopic, ErrorEventArgs>(new ErrorEventArgs(msg));
        }

        public void MessageEventOccurred(string msg)
        {
            _Publish<MessageEventTopic, MessageEventArgs>(new MessageEventArgs(msg));
        }

        #endregion

        #region Not supported by the stand-in

        public ISupportControl SupportControl => throw new NotSupportedException();
        public ControlVariableDefinition[] ControlVariableDefinitions => throw new NotSupportedException();
        public RegisterDefinition[] RegisterDefinitions => throw new NotSupportedException();
        public ControlType ControlType => throw new NotSupportedException();
        public bool IsOperationCanceled { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public void Initialize() => throw new NotSupportedException();
        public Device[] GetDevices() => throw new NotSupportedException();
        public LNodeThread[] GetThreads() => throw new NotSupportedException();
        public LNodeThread[] GetGlobalContextThreads() => throw new NotSupportedException();
        public LNodeCore[] GetGlobalContextCores() => throw new NotSupportedException();
        public LNodeThread[] GetEnabledThreads() => throw new NotSupportedException();
        public LNodeThread[] GetGlobalContextEnabledThreads() => throw new NotSupportedException();
        public Device GetDevice(uint deviceId) => throw new NotSupportedException();
        public Device GetDevice(string deviceAlias) => throw new NotSupportedException();
        public TargAddr GetExecutionAddress(LNodeThread thread) => throw new NotSupportedException();
        public Device GetThreadDevice(uint threadId) => throw new NotSupportedException();
        public LNodeThread GetThread(uint threadId) => throw new NotSupportedException();
        public PNodeDebugPort GetDebugPortForDevice(Node device) => throw new NotSupportedException();
        public PNodeDebugPort GetDebugPortForID(int debugPortID) => throw new NotSupportedException();
        public int GetIDForDebugPort(PNodeDebugPort debugPort) => throw new NotSupportedException();
        public PNodeDebugPort[] GetDebugPorts() => throw new NotSupportedException();
        public GNodeCoreGroup[] GetCoreGroups() => throw new NotSupportedException();
        public LNodeRoot GetLogicalDeviceTree() => throw new NotSupportedException();
        public PNodeRoot GetPhysicalDeviceTree() => throw new NotSupportedException();
        public GNodeRoot GetGroupDeviceTree() => throw new NotSupportedException();
        public LNodeUncore[] GetUncores() => throw new NotSupportedException();
        public uint GetDeviceTreeChangeIndicator() => throw new NotSupportedException();
        public void PowerEventOccurred(int iDebugPort, int iScanChain, int iDeviceID) => throw new NotSupportedException();
        public void Terminate() => throw new NotSupportedException();
        public string GetControlVariable(string varName) => throw new NotSupportedException();
        public string GetControlVariable(string varName, Node node) => throw new NotSupportedException();
        public string GetControlVariableFormatted(string varName) => throw new NotSupportedException();
        public string GetControlVariableFormatted(string varName, Node node) => throw new NotSupportedException();
        public void SetControlVariable(string varName, string value) => throw new NotSupportedException();
        public void SetControlVariable(string varName, string value, Node node) => throw new NotSupportedException();
        public BitData GetRegister(LNodeThread thread, string registerName) => throw new NotSupportedException();
        public BitData[] GetRegisters(LNodeThread thread, string[] registerNames) => throw new NotSupportedException();
        public void SetRegister(LNodeThread thread, string registerName, ulong value) => throw new NotSupportedException();
        public void SetRegister(LNodeThread thread, string registerName, BitData value) => throw new NotSupportedException();
        public void SetRegisters(LNodeThread thread, string[] registerNames, BitData[] values) => throw new NotSupportedException();
        public TraceType? GetTraceTypeForThread(LNodeThread thread) => throw new NotSupportedException();
        public bool SetCurrentDomain(string domainName) => throw new NotSupportedException();
        public bool SetCurrentDomain(LNodeDomain domain) => throw new NotSupportedException();
        public string GetCurrentDomain() => throw new NotSupportedException();
        public int GetReconfigTimeout() => throw new NotSupportedException();
        public bool WaitForReconfigToComplete(int timeout) => throw new NotSupportedException();
        public bool WaitForEventComplete(EventType eEvent, int timeout) => throw new NotSupportedException();
        public string GetFormattedState(IStateNav root) => throw new NotSupportedException();
        public string GetFormattedState(IStateNav root, bool includeValues) => throw new NotSupportedException();
        public string GetFormattedState(IStateNav root, bool includeValues, bool recurseAllChildren) => throw new NotSupportedException();
        public List<PNodeDebugPort> GetSyncTriggerDebugPorts(PNodeDomain physDomain) => throw new NotSupportedException();
        public void PublishWarning(string msg) => throw new NotSupportedException();
        public string GetFormattedStateWithValues(IStateNav root) => throw new NotSupportedException();
        public StateNode GetDeviceStateNode(Node device) => throw new NotSupportedException();
        public IStateNav GetStateForQuery(Node device, string stateQuery) => throw new NotSupportedException();
        public StateNode GetStateNodeForQuery(Node device, string stateQuery) => throw new NotSupportedException();
        public object GetStateValue(Node device, string stateQuery) => throw new NotSupportedException();
        public void SetStateValue(Node device, string stateQuery, object value) => throw new NotSupportedException();
        public BitData ArrayToBitData(object[] data) => throw new NotSupportedException();
        public BitData ArrayToBitData(uint bitCount, object[] data) => throw new NotSupportedException();
        public RegisterDefinition GetRegisterDefinition(string name, RegisterDefinition[] definitions) => throw new NotSupportedException();
        public RegisterDefinition GetRegisterDefinition(string registerName) => throw new NotSupportedException();
        public LNodeUncore GetUncoreForDevice(LNode device) => throw new NotSupportedException();
        public bool BlockOnReconfig() => throw new NotSupportedException();
        public Node RemapNode(Node node) => throw new NotSupportedException();
        public void ExecuteJobNoData(IJob job, Node device) => throw new NotSupportedException();
        public void ExecuteJobNoData(IJob job, List<Node> devices) => throw new NotSupportedException();
        public void ExecuteJobNoDataMultiPod(IJob job, List<Node> devices) => throw new NotSupportedException();
        public IExecutionReceipt ExecuteJobPriority(IJobService jobSvc, IJob job, List<Node> devices, bool waitCompletion) => throw new NotSupportedException();
        public IStateNav ExecuteJob(IJob job, Node device) => throw new NotSupportedException();
        public IStateNav ExecuteJob(IJob job, List<Node> devices) => throw new NotSupportedException();
        public IStateNav ExecuteJobMultiPod(IJob job, List<Node> devices) => throw new NotSupportedException();
        public void CancelOperation() => throw new NotSupportedException();
        public LNode GetDeviceNodeForID(uint deviceID) => throw new NotSupportedException();
        public FunctionDefinition[] GetFunctionDefinitions(LNode device) => throw new NotSupportedException();
        public IStateNav GetStateForQueryNoValues(Node deviceNode, string stateQuery) => throw new NotSupportedException();

        #endregion
    }
}
