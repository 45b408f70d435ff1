<?xml version="1.0" encoding="utf-8"?>
<!-- gmond XML to PecansDataSet: one Host per HOST with its IP_Addr; HostButton appends ID, NAME,
     RPE2_name, RPE2_val, report, Vendor and Model. -->
<xsl:stylesheet version="1.0"
                xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns="http://tempuri.org/PecansDataSet.xsd">
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <PecansDataSet>
      <xsl:for-each select="//HOST">
        <Host>
          <IP_Addr><xsl:value-of select="@IP"/></IP_Addr>
        </Host>
      </xsl:for-each>
    </PecansDataSet>
  </xsl:template>
</xsl:stylesheet>
