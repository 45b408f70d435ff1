<?xml version="1.0" encoding="utf-8"?>
<!-- gmond XML to PecansDataSet: one GangliaPerfData per HOST, with the METRICs whose NAME is a
     column of GangliaPerfData (and bread_sec and bwrite_sec, which HostButton turns into
     disk_read and disk_write). HostButton fills time_stamp and appends ID. -->
<xsl:stylesheet version="1.0"
                xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns="http://tempuri.org/PecansDataSet.xsd">
  <xsl:output method="xml" indent="yes"/>

  <xsl:variable name="columns"
                select="' load_one load_five load_fifteen proc_run proc_total disk_free swap_free mem_cached
                 mem_free mem_buffers mem_shared pkts_in pkts_out bytes_in bytes_out cpu_aidle cpu_user
                 cpu_nice cpu_idle cpu_system cpu_wio part_max_used disk_read disk_write cpu_entitlement
                 cpu_pool_idle cpu_used mem_total os_release os_name machine_type cpu_num cpu_speed
                 swap_total boottime disk_total capped cpu_in_machine kernel64bit lpar lpar_name lpar_num
                 oslevel serial_num smt splpar weight cpu_in_lpar cpu_in_pool bread_sec bwrite_sec '"/>

  <xsl:template match="/">
    <PecansDataSet>
      <xsl:for-each select="//HOST">
        <GangliaPerfData>
          <IP_Addr><xsl:value-of select="@IP"/></IP_Addr>
          <time_stamp/>
          <xsl:for-each select="METRIC[contains($columns, concat(' ', @NAME, ' '))]">
            <xsl:element name="{@NAME}"><xsl:value-of select="@VAL"/></xsl:element>
          </xsl:for-each>
        </GangliaPerfData>
      </xsl:for-each>
    </PecansDataSet>
  </xsl:template>
</xsl:stylesheet>
