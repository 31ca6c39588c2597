// Stand-in: replaces outside code that no registry serves (Intel.DAL.Services.TargetTopology, Job
// and RegBus). src/ names these types only in the signatures of its contract, so they are empty.
namespace Intel.DAL.Services.TargetTopology
{
    public class Node { }
    public class LNode { }
    public class LNodeRoot { }
    public class LNodeDomain { }
    public class LNodeCore { }
    public class LNodeThread { }
    public class LNodeUncore { }
    public class PNodeRoot { }
    public class PNodeDomain { }
    public class PNodeDebugPort { }
    public class GNodeRoot { }
    public class GNodeCoreGroup { }
}

namespace Intel.DAL.Services.Job
{
    public interface IJob { }
    public interface IJobService { }
    public interface IExecutionReceipt { }
}

namespace Intel.DAL.Services.RegBus
{
    public class FunctionDefinition { }
}
