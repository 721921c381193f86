<?xml version="1.0" encoding="utf-8"?>
<!--
  Reports what a topic is to the extension object bound to urn:zft: its language (the root's
  xml:lang or lang), its title element and its first h1. The output itself is not used.
-->
<xsl:stylesheet version="1.0"
                xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:zft="urn:zft"
                exclude-result-prefixes="zft">
  <xsl:output method="xml" omit-xml-declaration="yes" encoding="utf-8"/>

  <xsl:template match="/">
    <info>
      <xsl:for-each select="/*/@*[local-name()='lang']">
        <xsl:value-of select="zft:RegisterLocale(string(.))"/>
      </xsl:for-each>
      <xsl:for-each select="(//*[local-name()='title'])[1]">
        <xsl:value-of select="zft:RegisterTitle(normalize-space(.))"/>
      </xsl:for-each>
      <xsl:for-each select="(//*[local-name()='h1'])[1]">
        <xsl:value-of select="zft:RegisterH1(normalize-space(.))"/>
      </xsl:for-each>
    </info>
  </xsl:template>
</xsl:stylesheet>
