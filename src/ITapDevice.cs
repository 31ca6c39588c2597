using System;
using System.Collections.Generic;

using Intel.Composite.Interface;
using Intel.DAL.Common.BinaryUtilities;
using Intel.DAL.Services.TargetTopology;
using Intel.DAL.Services.Job;
using Intel.DAL.Services.RegBus;
using Intel.DAL.Common.IState;
using Intel.DAL.Builders;
using Intel.DAL.Services;

namespace Intel.DAL.Services.CommandsLibrary.Common {
    /// <summary>
    /// Interface between Commands Library and underlying DAL Services
    /// </summary>
    public interface ICmdLibControl
    {
        /// <summary>
        /// Implementation of ISupportControl
        /// </summary>
        ISupportControl SupportControl { get; }

        /// <summary>
        /// The set of control variable definitions.
        /// </summary>
        ControlVariableDefinition[] ControlVariableDefinitions { get; }
        /// <summary>
        /// Register layouts used by the GetRegisterDefinition lookups.
        /// </summary>
        RegisterDefinition[] RegisterDefinitions { get; }

        /// <summary>
        /// The type of the control interface.
        /// </summary>
        ControlType ControlType { get; }

        /// <summary>
        /// The ServiceBroker that can be used to access Composite services
        /// </summary>
        IServiceRegistry ServiceBroker { get; }

        /// <summary>
        /// An operation active in the CommandsLibrary has been cancelled.
        /// </summary>
        bool IsOperationCanceled { get; set; }

        /// <summary>
        /// Initializes the CommandsLibrary.
        /// Utilizes information of SupportControl.ControlTypeInfo if null.
        /// </summary>
        void Initialize();

        // Control Methods.

        /// <summary>
        /// The devices that are able to be controlled.
        /// </summary>
        /// <returns></returns>
        Device[] GetDevices();

        /// <summary>
        /// The list of all threads to which this interface has connections.
        /// </summary>
        /// <returns></returns>
        LNodeThread[] GetThreads();
        /// <summary>
        /// Thread list for the global context, as opposed to the current domain used by GetThreads.
        /// </summary>
        LNodeThread[] GetGlobalContextThreads();
        LNodeCore[] GetGlobalContextCores();

        /// <summary>
        /// The list of all threads that are enabled.
        /// </summary>
        /// <returns></returns>
        LNodeThread[] GetEnabledThreads();
        /// <summary>
        /// Enabled threads in the global context.
        /// </summary>
        LNodeThread[] GetGlobalContextEnabledThreads();

        /// <summary>
        /// A specific device.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        Device GetDevice(uint deviceId);
        /// <summary>
        /// Looks up a device by alias instead of by numeric id.
        /// </summary>
        Device GetDevice(string deviceAlias);

        /// <summary>
        /// Current execution address of the given thread.
        /// </summary>
        TargAddr GetExecutionAddress(LNodeThread thread);
        /// <summary>
        /// The device to which a specific thread is associated.
        /// </summary>
        /// <param name="threadId"></param>
        /// <returns></returns>
        Device GetThreadDevice(uint threadId);
        /// <summary>
        /// Thread lookup by id. GetThreadDevice returns the owning device instead.
        /// </summary>
        LNodeThread GetThread(uint threadId);

        #region deviceTree

        /// <summary>
        /// Debug port lookup. GetIDForDebugPort is the inverse of GetDebugPortForID.
        /// </summary>
        PNodeDebugPort GetDebugPortForDevice(Node device);
        PNodeDebugPort GetDebugPortForID(Int32 debugPortID);
        Int32 GetIDForDebugPort(PNodeDebugPort debugPort);
        PNodeDebugPort[] GetDebugPorts();
        GNodeCoreGroup[] GetCoreGroups();
        LNodeRoot GetLogicalDeviceTree();
        PNodeRoot GetPhysicalDeviceTree();
        GNodeRoot GetGroupDeviceTree();
        LNodeUncore[] GetUncores();
        /// <summary>
        /// Compare values from successive calls to detect that the device trees changed and cached
        /// nodes must be reloaded.
        /// </summary>
        uint GetDeviceTreeChangeIndicator();

        #endregion
        #region eventHandling

        /// <summary>
        /// A RunControl event has occurred in the underlying control service.  Raise it.
        /// </summary>
        /// <param name="iEvent"></param>
        /// <param name="iDebugPort"></param>
        /// <param name="iScanChain"></param>
        /// <param name="iDeviceID"></param>
        void RunControlEventOccurred(int iEvent, int iDebugPort, int iScanChain, int iDeviceID);

        /// <summary>
        /// A Hardware event has occurred in the underlying control service.  Raise it.
        /// </summary>
        /// <param name="iEvent"></param>
        /// <param name="iDebugPort"></param>
        void HardwareEventOccurred(int iEvent, int iDebugPort, BitData PModeValue);

        /// <summary>
        /// A power event has occurred in the underlying control service.  Raise it.
        /// </summary>
        /// <param name="iDebugPort"></param>
        /// <param name="iScanChain"></param>
        /// <param name="iDeviceID"></param>
        void PowerEventOccurred(int iDebugPort, int iScanChain, int iDeviceID);

        /// <summary>
        /// iEvent takes the ReconfigEvents values. treesChanged tells subscribers whether cached
        /// device trees are now stale.
        /// </summary>
        void ReconfigEventOccurred(int iEvent, PNodeDomain domain, bool treesChanged);

        /// <summary>
        /// Raises a break notification to subscribers of Events.BreakEventsSubscribe.
        /// </summary>
        void BreakEventOccurred(System.String msg);

        /// <summary>
        /// Raises an error notification to subscribers of Events.ErrorEventsSubscribe.
        /// </summary>
        void ErrorEventOccurred(System.String msg);

        /// <summary>
        /// Raises a message notification to subscribers of Events.MessageEventsSubscribe.
        /// </summary>
        void MessageEventOccurred(System.String msg);

        #endregion

        /// <summary>
        /// Shuts down the Commands Library instance.
        /// </summary>
        void Terminate();

        #region ControlVariableAccess

        /// <summary>
        /// Returns an unformatted control variable.
        /// </summary>
        /// <param name="varName"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        string GetControlVariable(string varName);
        /// <summary>
        /// Overload that reads the variable for a specific node.
        /// </summary>
        string GetControlVariable(string varName, Node node);

        /// <summary>
        /// Returns a formatted control variable.
        /// </summary>
        /// <param name="varName"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        string GetControlVariableFormatted(string varName);
        /// <summary>
        /// Formatted read for a specific node.
        /// </summary>
        string GetControlVariableFormatted(string varName, Node node);

        /// <summary>
        /// Sets a control variable.
        /// </summary>
        /// <param name="varName"></param>
        /// <param name="value"></param>
        /// <param name="node"></param>
        void SetControlVariable(string varName, string value);
        /// <summary>
        /// Sets the variable for a specific node. The value is passed as a string.
        /// </summary>
        void SetControlVariable(string varName, string value, Node node);

        #endregion

        #region RegisterAccess

        /// <summary>
        /// Reads the value of a register in a thread on a device.
        /// </summary>
        /// <param name="threadId"></param>
        /// <param name="registerName"></param>
        /// <returns></returns>
        BitData GetRegister(LNodeThread thread, string registerName);
        /// <summary>
        /// Batched read. Results correspond by index to registerNames.
        /// </summary>
        BitData[] GetRegisters(LNodeThread thread, string[] registerNames);

        /// <summary>
        /// Sets the value of a register in a thread on a device.
        /// </summary>
        /// <param name="threadId"></param>
        /// <param name="registerName"></param>
        /// <param name="value"></param>
        void SetRegister(LNodeThread thread, string registerName, ulong value);
        /// <summary>
        /// Overload taking BitData for registers wider than 64 bits.
        /// </summary>
        void SetRegister(LNodeThread thread, string registerName, BitData value);
        /// <summary>
        /// registerNames and values are paired by index.
        /// </summary>
        void SetRegisters(LNodeThread thread, string[] registerNames, BitData[] values);

        /// <summary>
        /// Types of trace currently enabled on the thread. 
        /// Null will be returned from targets without trace capabilities.
        /// </summary>
        /// <param name="thread"></param>
        /// <returns></returns>
        Nullable<TraceType> GetTraceTypeForThread(LNodeThread thread);

        #endregion

        #region context

        /// <summary>
        /// Changes the current execution context to the domain with the specified name.
        /// </summary>
        /// <param name="domainName"></param>
        /// <returns>True if changed</returns>
        bool SetCurrentDomain(string domainName);

        /// <summary>
        /// Changes the current execution context to the specified domain.
        /// </summary>
        /// <param name="domain"></param>
        /// <returns>True if changed</returns>
        bool SetCurrentDomain(LNodeDomain domain);

        /// <summary>
        /// The current execution context (a domain).
        /// </summary>
        /// <returns></returns>
        string GetCurrentDomain();

        /// <summary>
        /// The timeout value to use while waiting for a reconfig event. 
        /// All subsequent command actions must block until reconfiguration is complete.
        /// This value will always be 0 or less than 0 when initialized. The underlying
        /// value will be set when a reconfig event is received. 
        /// <returns> Reconfig timeout in milliseconds.</returns>
        int GetReconfigTimeout();

        /// <summary>
        /// Wait for the domain targeted by a reconfig event to complete.
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        bool WaitForReconfigToComplete(int timeout);

        /// <summary>
        /// Wait for a specific RunControlEvent to be raised on a debug port of data
        /// source 0.
        /// </summary>
        /// <param name="eEvent"></param>
        /// <param name="iDebugPort"></param>
        /// <param name="timeOut"></param>
        /// <returns>True if the event was received within the time specified</returns>
        bool WaitForEventComplete(EventType eEvent, int timeout);

        #endregion

        /// <summary>
        /// Renders a state tree as text. The overloads add value output and full recursion.
        /// </summary>
        string GetFormattedState(IStateNav root);
        string GetFormattedState(IStateNav root, bool includeValues);
        /// <summary>
        /// Debug ports taking part in sync triggers for the physical domain.
        /// </summary>
        System.Collections.Generic.List<PNodeDebugPort> GetSyncTriggerDebugPorts(PNodeDomain physDomain);
        /// <summary>
        /// Publishes a warning message to the library's subscribers.
        /// </summary>
        void PublishWarning(String msg);
        string GetFormattedState(IStateNav root, bool includeValues, bool recurseAllChildren);
        string GetFormattedStateWithValues(IStateNav root);
        /// <summary>
        /// State tree snapshot for a device, built as a StateNode.
        /// </summary>
        StateNode GetDeviceStateNode(Node device);

        /// <summary>
        /// Runs a state query on a device and returns a navigator.
        /// </summary>
        IStateNav GetStateForQuery(Node device, string stateQuery);
        /// <summary>
        /// Same query as GetStateForQuery, returned as a StateNode snapshot.
        /// </summary>
        StateNode GetStateNodeForQuery(Node device, string stateQuery);
        /// <summary>
        /// Reads the value at a state query.
        /// </summary>
        Object GetStateValue(Node device, string stateQuery);
        /// <summary>
        /// Writes a value at a state query.
        /// </summary>
        void SetStateValue(Node device, string stateQuery, Object value);

        /// <summary>
        /// Packs an array into BitData. The second overload fixes the bit count.
        /// </summary>
        BitData ArrayToBitData(Object[] data);
        BitData ArrayToBitData(uint bitCount, Object[] data);
        /// <summary>
        /// Finds a definition by name within the given set.
        /// </summary>
        RegisterDefinition GetRegisterDefinition(String name, RegisterDefinition[] definitions);
        /// <summary>
        /// Finds a definition by name among this instance's RegisterDefinitions.
        /// </summary>
        RegisterDefinition GetRegisterDefinition(String registerName);
        
        /// <summary>
        /// Get the Uncore that corresponds with the core associated with the associated LNode
        /// </summary>
        /// <param name="device">associated LNode (device)</param>
        /// <returns>Corresponding uncore LNode or null if there was a problem</returns>
        /// <remarks>
        /// Given a logical device node (a core or a VTA) get its corresponging uncore logical device node.
        /// Uses the SMBIOS Mapping table to find the corresponding uncore. The SMBIOS mapping table will detect
        /// uncores that are correctly clocked. (For "disabled" cores, the method will use a close neighbouring core to find
        /// the uncore, which may lead to an incorrect uncore result). Core threads that are in the disabled state will also 
        /// be detected by the mapping table.
        /// If any inputs are null, returns null.
        /// If uncore not found, returns null.
        /// </remarks>
        LNodeUncore GetUncoreForDevice(LNode device);

        /// <summary>
        /// Only Blackbox supports the LLNM changes...
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        bool BlockOnReconfig();

        //NOTE - your internal cache of nodes (LNode, PNode etc.) will be stale after this method is called.
        //       so reload all your copies from the service if you require.
        Node RemapNode(Node node);

        /// <summary>
        /// Executes a job that is expected to return no data, i.e. some command that sets a piece o' state
        /// </summary>
        /// <param name="job">job to execute</param>
        /// <param name="device">where to execute</param>
        /// <exception cref="Intel.DAL.Services.CommandsLibrary.Common.CommandsErrorException">
        /// PSCAN-1027 (General job execution failure)
        /// </exception>
        void ExecuteJobNoData(IJob job, Node device);

        /// <summary>
        /// Executes a job that is expected to return no data, i.e. some command that sets a piece o' state.
        /// Same job executed against different devices with reconfig, i.e. changing trees between execution.
        /// </summary>
        /// <param name="job">job to execute</param>
        /// <param name="device">where to execute - a list of devices, executed one by one with reconfig ability after each completion</param>
        /// <exception cref="Intel.DAL.Services.CommandsLibrary.Common.CommandsErrorException">
        /// PSCAN-1027 (General job execution failure)
        /// </exception>
        void ExecuteJobNoData(IJob job, List<Node> devices);

        /// <summary>
        /// Executes a job that is expected to return no data, i.e. some command that sets a piece o' state.
        /// </summary>
        /// <param name="job">job to execute</param>
        /// <param name="device">where to execute</param>
        /// <exception cref="Intel.DAL.Services.CommandsLibrary.Common.CommandsErrorException">
        /// PSCAN-1027 (General job execution failure)
        /// </exception>
        void ExecuteJobNoDataMultiPod(IJob job, List<Node> devices);

        /// <summary>
        /// Executes a job that is expected to return data wrapped in IExecutionReceipt, i.e. some command that injects data and doesn't return a state tree
        /// </summary>
        /// <param name="jobSvc">used to execute the job and handle the results</param>
        /// <param name="job">job to execute</param>
        /// <param name="devices">where to execute</param>
        /// <param name="waitCompletion">synchronous execution, i.e. wait until completion</param>
        /// <returns>the IExecutionReceipt for the execution, to wait for completion and parse the results</returns>
        IExecutionReceipt ExecuteJobPriority(IJobService jobSvc, IJob job, List<Node> devices, bool waitCompletion);

        /// <summary>
        /// Executes a job
        /// </summary>
        /// <param name="job">job to execute</param>
        /// <param name="device">where to execute</param>
        /// <returns>returns a state tree resulting from parsing the job's return data OR null if the job returned no data or job's return data is null</returns>
        /// <exception cref="Intel.DAL.Services.CommandsLibrary.Common.CommandsErrorException">
        /// PSCAN-1020 (Failure to configure job)
        /// PSCAN-1021 (Exception while preparing for job)
        /// PSCAN-1022 (Exception during job execution)
        /// PSCAN-1027 (General job execution failure)
        /// PSCAN-1028 (Parser error while processing job)
        /// PSCAN-1030 (Conditioning failure)
        /// </exception>
        IStateNav ExecuteJob(IJob job, Node device);

        /// <summary>
        /// Overload that runs against several devices and returns the parsed state tree.
        /// </summary>
        IStateNav ExecuteJob(IJob job, List<Node> devices);

        /// <summary>
        /// Executes a job 
        /// </summary>
        /// <param name="job">job to execute</param>
        /// <param name="device">where to execute - a list of devices, executed one by one with reconfig ability after each completion</param>
        /// <returns>returns a state tree resulting from parsing the job's return data OR null if the job returned no data or job's return data is null</returns>
        /// <exception cref="Intel.DAL.Services.CommandsLibrary.Common.CommandsErrorException">
        /// PSCAN-1020 (Failure to configure job)
        /// PSCAN-1021 (Exception while preparing for job)
        /// PSCAN-1022 (Exception during job execution)
        /// PSCAN-1027 (General job execution failure)
        /// PSCAN-1028 (Parser error while processing job)
        /// PSCAN-1030 (Conditioning failure)
        /// </exception>

        IStateNav ExecuteJobMultiPod(IJob job, List<Node> devices);

        /// <summary>
        /// Notify the underlying control service to abort/cancel the current operation.
        /// This should allow parsing/job execution/etc. to gracefully exit and create
        /// appropriate error messages.
        /// </summary>
        void CancelOperation();

        /// <summary>
        /// A device's core or Valley Trail Core (VTA) associated with a thread.
        /// Allow non-thread (e.g. uncore or debug port) valid deviceIDs
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        LNode GetDeviceNodeForID(uint deviceID);

        /// <summary>
        /// The set of functions that are defined for a specific device.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        FunctionDefinition[] GetFunctionDefinitions(LNode device);

        /// <summary>
        /// Get the state for the given query, returning structure only.
        /// Contents of the state tree are left null, like a state template.
        /// </summary>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <returns></returns>
        IStateNav GetStateForQueryNoValues(Node deviceNode, string stateQuery);
    }

    /// <summary>
    /// Abstract support for the Commands Library functionality.
    /// </summary>
    public interface ISupportControl {
        /// <summary>
        /// Gets the devices on the platform.
        /// </summary>
        /// <returns></returns>
        void GetDevices(LNodeDomain domain, List<Device> allDevices);

        /// <summary>
        /// Gets the device tree.
        /// </summary>
        /// <returns></returns>
        LNodeRoot GetLogicalDeviceTree();
        /// <summary>
        /// Physical view of the device tree.
        /// </summary>
        PNodeRoot GetPhysicalDeviceTree();
        /// <summary>
        /// Group view of the device tree.
        /// </summary>
        GNodeRoot GetGroupDeviceTree();

        /// <summary>
        /// To be called if one would prefer to enable asynchronous reconfig events.
        /// </summary>
        /// <returns></returns>
        void EnableAsyncRCEvents();

        /// <summary>
        /// Last call from the underlying service.  This must never block.
        /// </summary>
        void Terminate();
    }
}
