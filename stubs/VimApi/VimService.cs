// Stand-in for the vSphere web-services proxy (VimService and its data types) with the ESXi host
// behind it, which is not rebuilt: it answers as one host with fixed properties and counters, and
// QueryPerf returns maxSample samples of each metric asked for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VimApi
{
    public class ManagedObjectReference
    {
        public string type;
        public string Value;
    }

    public class ServiceContent
    {
        public ManagedObjectReference perfManager;
    }

    public class ObjectContent
    {
        public ManagedObjectReference obj;
        public DynamicProperty[] propSet;
    }

    public class DynamicProperty
    {
        public string name;
        public object val;
    }

    public class Description
    {
        public string label;
        public string summary;
    }

    public class ElementDescription : Description
    {
        public string key;
    }

    public class PerfCounterInfo
    {
        public int key;
        public ElementDescription nameInfo;
        public ElementDescription groupInfo;
    }

    public class PerfMetricId
    {
        public int counterId;
        public string instance;
    }

    public class PerfQuerySpec
    {
        public ManagedObjectReference entity;
        public int maxSample;
        public bool maxSampleSpecified;
        public PerfMetricId[] metricId;
        public int intervalId;
        public bool intervalIdSpecified;
    }

    public class PerfEntityMetricBase
    {
        public ManagedObjectReference entity;
    }

    public class PerfEntityMetric : PerfEntityMetricBase
    {
        public PerfSampleInfo[] sampleInfo;
        public PerfMetricSeries[] value;
    }

    public class PerfMetricSeries
    {
        public PerfMetricId id;
    }

    public class PerfMetricIntSeries : PerfMetricSeries
    {
        public long[] value;
    }

    public class PerfSampleInfo
    {
        public DateTime timestamp;
        public int interval;
    }

    public class PerfProviderSummary
    {
        public ManagedObjectReference entity;
        public int refreshRate;
    }

    public class VimService
    {
        internal const int RefreshRate = 20;

        // key, group, name, summary, instance, sample value
        static readonly object[][] Counters =
        {
            new object[] { 1, "cpu", "usagemhz", "CPU usage in megahertz during the interval", "", 4000L },
            new object[] { 2, "mem", "usage", "Memory usage as percentage of total configured or available memory", "", 4523L },
            new object[] { 3, "mem", "active", "Amount of memory that is actively used", "", 2097152L },
            new object[] { 4, "mem", "swapinRate", "Rate at which memory is swapped from disk into active memory", "", 12L },
            new object[] { 5, "mem", "swapoutRate", "Rate at which memory is being swapped from active memory to disk", "", 8L },
            new object[] { 6, "net", "received", "Average rate at which data was received during the interval", "vmnic0", 250L },
            new object[] { 7, "net", "transmitted", "Average rate at which data was transmitted during the interval", "vmnic0", 150L },
            new object[] { 8, "disk", "usage", "Aggregated disk I/O rate", "", 900L },
            new object[] { 9, "disk", "numberRead", "Number of disk reads during the collection interval", "", 600L },
            new object[] { 10, "disk", "numberWrite", "Number of disk writes during the collection interval", "", 300L },
        };

        internal static PerfCounterInfo[] PerfCounters()
        {
            return Counters.Select(c => new PerfCounterInfo
            {
                key = (int)c[0],
                groupInfo = new ElementDescription { key = (string)c[1], label = (string)c[1], summary = (string)c[1] },
                nameInfo = new ElementDescription { key = (string)c[2], label = (string)c[2], summary = (string)c[3] },
            }).ToArray();
        }

        /// <summary>
        /// Every argument is ignored, so each call lists the same ten metrics, where a host lists
        /// those offered by the given entity.
        /// </summary>
        public PerfMetricId[] QueryAvailablePerfMetric(ManagedObjectReference _this, ManagedObjectReference entity,
            DateTime beginTime, bool beginTimeSpecified, DateTime endTime, bool endTimeSpecified,
            int intervalId, bool intervalIdSpecified)
        {
            return Counters.Select(c => new PerfMetricId { counterId = (int)c[0], instance = (string)c[4] }).ToArray();
        }

        public PerfProviderSummary QueryPerfProviderSummary(ManagedObjectReference _this, ManagedObjectReference entity)
        {
            return new PerfProviderSummary { entity = entity, refreshRate = RefreshRate };
        }

        /// <summary>
        /// Each series repeats its counter's fixed value from Counters maxSample times, where a
        /// host returns measured values. For maxSample 3 and intervalId 20, the timestamps fall 60,
        /// 40 and 20 seconds before now.
        /// </summary>
        public PerfEntityMetricBase[] QueryPerf(ManagedObjectReference _this, PerfQuerySpec[] querySpec)
        {
            List<PerfEntityMetricBase> result = new List<PerfEntityMetricBase>();
            foreach (PerfQuerySpec spec in querySpec)
            {
                DateTime now = DateTime.Now;
                result.Add(new PerfEntityMetric
                {
                    entity = spec.entity,
                    sampleInfo = Enumerable.Range(0, spec.maxSample)
                        .Select(i => new PerfSampleInfo { interval = spec.intervalId, timestamp = now.AddSeconds(spec.intervalId * (i - spec.maxSample)) })
                        .ToArray(),
                    value = spec.metricId.Select(id => (PerfMetricSeries)new PerfMetricIntSeries
                    {
                        id = id,
                        value = Enumerable.Repeat((long)Counters.First(c => (int)c[0] == id.counterId)[5], spec.maxSample).ToArray(),
                    }).ToArray(),
                });
            }
            return result.ToArray();
        }
    }
}
